using System.CodeDom.Compiler;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService;

[GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
public class DeckValidationEventState
{
    [JsonProperty("deckValidationEventStateId", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public Guid DeckValidationEventStateId { get; set; }

    [JsonProperty("runId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public Guid? RunId { get; set; }

    [JsonProperty("type", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    [JsonConverter(typeof(StringEnumConverter))]
    public DeckValidationEventType Type { get; set; }

    [JsonProperty("result", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public bool? Result { get; set; }
}
