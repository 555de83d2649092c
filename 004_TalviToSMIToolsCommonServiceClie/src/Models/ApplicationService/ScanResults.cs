using System.CodeDom.Compiler;

namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService
{
    /// <summary>
    /// Result posted when the tissue find scan automation is complete.
    /// </summary>
    [GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public class TissueFindScanSetupAcquireResult : SequenceResult
    {
    }

    /// <summary>
    /// Result posted when the preview scan automation is complete.
    /// </summary>
    [GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public class PreviewScanResult : SequenceResult
    {
    }
}
