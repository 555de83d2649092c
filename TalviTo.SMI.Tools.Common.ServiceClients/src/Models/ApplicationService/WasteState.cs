using System.CodeDom.Compiler;
using Newtonsoft.Json;

namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService;

[GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
public class WasteState
{
    [JsonProperty("wasteStateId", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public Guid WasteStateId { get; set; }

    [JsonProperty("tareValue", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public double TareValue { get; set; }

    [JsonProperty("currentLoadCellValue", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public double CurrentLoadCellValue { get; set; }

    [JsonProperty("wasteFull", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public bool WasteFull { get; set; }

    [JsonProperty("wasteBottleConnected", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public bool WasteBottleConnected { get; set; }

    [JsonProperty("wastePresent", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public bool WastePresent { get; set; }
}
