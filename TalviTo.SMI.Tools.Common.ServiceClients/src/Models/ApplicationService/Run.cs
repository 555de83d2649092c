using System.CodeDom.Compiler;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService;

[GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
public class Run : Auditable
{
    [JsonProperty("runId", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public Guid RunId { get; set; }

    [JsonProperty("active", Required = Required.Always)]
    public bool Active { get; set; }

    [JsonProperty("runType", Required = Required.Default)]
    [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
    [JsonConverter(typeof(StringEnumConverter))]
    public RunType RunType { get; set; }

    [JsonProperty("completed", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public bool Completed { get; set; }

    [JsonProperty("cancelled", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public bool Cancelled { get; set; }

    [JsonProperty("trayTag", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string? TrayTag { get; set; }

    [JsonProperty("cleaningTrayTag", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string? CleaningTrayTag { get; set; }

    [JsonProperty("bottle1Tag", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string? Bottle1Tag { get; set; }

    [JsonProperty("bottle2Tag", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string? Bottle2Tag { get; set; }

    [JsonProperty("bottle3Tag", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string? Bottle3Tag { get; set; }

    [JsonProperty("bottle4Tag", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string? Bottle4Tag { get; set; }

    [JsonProperty("flowCells", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public ICollection<FlowCell>? FlowCells { get; set; }

    [JsonProperty("bottleStates", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public ICollection<BottleState>? BottleStates { get; set; }

    [JsonProperty("instrumentId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public Guid? InstrumentId { get; set; }

    [JsonProperty("instrument", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public Instrument? Instrument { get; set; }
    
    [JsonProperty("state", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string? State { get; set; }

    [JsonProperty("status", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string? Status { get; set; }
    
    [JsonProperty("trayRfidRead", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public TrayRfidRead? TrayRfidRead { get; set; }
    
    [JsonProperty("cleanTrayRfidRead", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public TrayRfidRead? CleanTrayRfidRead { get; set; }
}
