using System.CodeDom.Compiler;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService;

[GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
public class BottleState
{
    [JsonProperty("bottleStateId", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public Guid BottleStateId { get; set; }

    [JsonProperty("runId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public Guid? RunId { get; set; }

    [JsonProperty("tag", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string? Tag { get; set; }

    [JsonProperty("name", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    [JsonConverter(typeof(StringEnumConverter))]
    public BulkReagentBottles Name { get; set; }

    [JsonProperty("lotNumber", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string? LotNumber { get; set; }

    [JsonProperty("productNumber", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string? ProductNumber { get; set; }

    [JsonProperty("used", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public bool Used { get; set; }

    [JsonProperty("expirationDate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string? ExpirationDate { get; set; }

    [JsonProperty("present", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public bool Present { get; set; }

    [JsonProperty("productID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string? ProductID { get; set; }

    [JsonProperty("errorCode", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    [JsonConverter(typeof(StringEnumConverter))]
    public RfidErrorCode ErrorCode { get; set; }
}
