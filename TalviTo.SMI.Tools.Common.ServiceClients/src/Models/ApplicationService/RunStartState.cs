using System.CodeDom.Compiler;
using Newtonsoft.Json;

namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService;

[GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
public class RunStartState
{
    [JsonProperty("isHardwareRunning", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public bool IsHardwareRunning { get; set; }

    [JsonProperty("isHardwareIdle", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public bool IsHardwareIdle { get; set; }

    [JsonProperty("isRunInProgress", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public bool IsRunInProgress { get; set; }

    [JsonProperty("atRunTransferLimit", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public bool AtRunTransferLimit { get; set; }

    [JsonProperty("isAtoMxEnabled", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public bool IsAtoMxEnabled { get; set; }

    [JsonProperty("isAtoMxRegistrationNeeded", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public bool IsAtoMxRegistrationNeeded { get; set; }

    [JsonProperty("isAtoMxConnectionAlive", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public bool IsAtoMxConnectionAlive { get; set; }

    [JsonProperty("isWasteDoorOpen", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public bool IsWasteDoorOpen { get; set; }

    [JsonProperty("isWasteDoorLocked", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public bool IsWasteDoorLocked { get; set; }

    [JsonProperty("isUpperDoorOpen", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public bool IsUpperDoorOpen { get; set; }

    [JsonProperty("isUpperDoorLocked", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public bool IsUpperDoorLocked { get; set; }

    [JsonProperty("isTrayDoorOpen", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public bool IsTrayDoorOpen { get; set; }

    [JsonProperty("isTrayDoorLocked", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public bool IsTrayDoorLocked { get; set; }

    [JsonProperty("isLowFreeSpace", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public bool IsLowFreeSpace { get; set; }

    [JsonProperty("isNestOpen", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public bool IsNestOpen { get; set; }

    [JsonProperty("canStartRun", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public bool CanStartRun { get; set; }

    [JsonProperty("isLocalExportOperationActive", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public bool IsLocalExportOperationActive { get; set; }
}
