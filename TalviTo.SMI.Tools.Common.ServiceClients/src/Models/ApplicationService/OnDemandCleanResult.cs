using System.CodeDom.Compiler;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService
{
    [GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public class OnDemandCleanResult : SequenceResult 
    {
    }
}
