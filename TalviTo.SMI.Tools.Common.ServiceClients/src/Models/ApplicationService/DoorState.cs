using System.CodeDom.Compiler;
using Newtonsoft.Json;

namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService;

[GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
public class DoorState
{
    [JsonProperty("doorStateId", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public Guid DoorStateId { get; set; }

    [JsonProperty("upperDoorOpen", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public bool UpperDoorOpen { get; set; }

    [JsonProperty("upperDoorLocked", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public bool UpperDoorLocked { get; set; }

    [JsonProperty("trayDoorOpen", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public bool TrayDoorOpen { get; set; }

    [JsonProperty("trayDoorLocked", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public bool TrayDoorLocked { get; set; }

    [JsonProperty("wasteDoorOpen", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public bool WasteDoorOpen { get; set; }

    [JsonProperty("wasteDoorLocked", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public bool WasteDoorLocked { get; set; }
}
