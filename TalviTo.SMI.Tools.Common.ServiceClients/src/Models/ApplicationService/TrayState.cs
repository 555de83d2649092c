using System.CodeDom.Compiler;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService;

[GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
public class TrayState
{
    [JsonProperty("trayStateId", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public Guid TrayStateId { get; set; }

    [JsonProperty("trayPresent", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public bool TrayPresent { get; set; }

    [JsonProperty("errorStatus", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    [JsonConverter(typeof(StringEnumConverter))]
    public RfidErrorCode ErrorStatus { get; set; }

    [JsonProperty("trayRfidRead", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public TrayRfidRead? TrayRfidRead { get; set; }
}
