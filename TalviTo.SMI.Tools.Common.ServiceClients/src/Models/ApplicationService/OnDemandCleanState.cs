using System.CodeDom.Compiler;
using Newtonsoft.Json;

namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService;

[GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
public class OnDemandCleanState
{
    [JsonProperty("currentState", Required = Required.Always)]
    public int CurrentState { get; set; }

    [JsonProperty("guardConditionFailures", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public ICollection<GuardConditionResult>? GuardConditionFailures { get; set; }

    [JsonProperty("runId", Required = Required.Always)]
    [System.ComponentModel.DataAnnotations.Required]
    public Guid RunId { get; set; }
}
