using System.CodeDom.Compiler;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService
{
    [GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public class SMIHealthReport 
    {
        /// <remarks>
        /// Gets health status entries.
        /// </remarks>
        [JsonProperty("entries", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public IDictionary<string, SMIHealthReportEntry>? Entries { get; set; }

        /// <remarks>
        /// Gets the status of health.
        /// </remarks>
        [JsonProperty("status", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        
        public HealthStatus Status { get; set; } = default!;

        /// <remarks>
        /// Gets the total duration time span.
        /// </remarks>
        [JsonProperty("totalDuration", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string? TotalDuration { get; set; }
    }
}
