using System.CodeDom.Compiler;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService
{
    [GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public class SMIHealthReportEntry 
    {
        /// <remarks>
        /// Gets additional key-value pairs describing the health of the component.
        /// </remarks>
        [JsonProperty("data", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public IDictionary<string, object>? Data { get; set; }

        /// <remarks>
        /// Gets health status description of the component.
        /// </remarks>
        [JsonProperty("description", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string? Description { get; set; }

        /// <remarks>
        /// Gets time span representing duration needed for running health check.
        /// </remarks>
        [JsonProperty("duration", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string? Duration { get; set; }

        /// <remarks>
        /// Gets an exception representing health test failure of the component.
        /// </remarks>
        [JsonProperty("exception", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public CompletionException? Exception { get; set; }

        /// <remarks>
        /// Gets the health status of the component.
        /// </remarks>
        [JsonProperty("status", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        
        public HealthStatus Status { get; set; } = default!;

        /// <remarks>
        /// Gets an arbitrary collection of tags that can be applied to a health check.
        /// </remarks>
        [JsonProperty("tags", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<string>? Tags { get; set; }
    }
}
