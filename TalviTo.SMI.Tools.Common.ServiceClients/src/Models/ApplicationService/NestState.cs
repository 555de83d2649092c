using System.CodeDom.Compiler;
using Newtonsoft.Json;

namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService;

[GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
public class NestState
{
    [JsonProperty("nestStateId", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public Guid NestStateId { get; set; }

    [JsonProperty("nestClampClosed", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public bool NestClampClosed { get; set; }

    [JsonProperty("slot1_FlowCellPresent", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public bool Slot1_FlowCellPresent { get; set; }

    [JsonProperty("slot2_FlowCellPresent", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public bool Slot2_FlowCellPresent { get; set; }

    [JsonProperty("slot3_FlowCellPresent", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public bool Slot3_FlowCellPresent { get; set; }

    [JsonProperty("slot4_FlowCellPresent", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public bool Slot4_FlowCellPresent { get; set; }
}
