using System.CodeDom.Compiler;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService;

[GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
public class RunState
{
    [JsonProperty("appState", Required = Required.Always)]
    public string AppState { get; set; }

    [JsonProperty("abortLevel", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    [JsonConverter(typeof(StringEnumConverter))]
    public AbortLevel AbortLevel { get; set; }

    [JsonProperty("activeRun", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public Run? ActiveRun { get; set; }
}
