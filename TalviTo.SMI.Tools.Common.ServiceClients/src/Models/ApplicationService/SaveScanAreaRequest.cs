using System.CodeDom.Compiler;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService
{
    [GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public class SaveScanAreaRequest 
    {
        [JsonProperty("approved", Required = Required.DisallowNull)]
        public bool Approved { get; set; } = default!;

        [JsonProperty("flowCellId", Required = Required.DisallowNull)]
        [Required]
        public System.Guid FlowCellId { get; set; } = default!;

        [JsonProperty("scanArea", Required = Required.DisallowNull)]
        [Required]
        public ScanArea ScanArea { get; set; } = default!;
    }
}
