using System.CodeDom.Compiler;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService
{
    [GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public class RunHistory 
    {
        /// <remarks>
        /// Gets the <see cref="RunHistory"/> Id.
        /// </remarks>
        [JsonProperty("runHistoryId", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public System.Guid RunHistoryId { get; set; } = default!;

        /// <remarks>
        /// Gets the associated <see cref="Run"/> Id.
        /// </remarks>
        [JsonProperty("runId", Required = Required.DisallowNull)]
        [Required]
        public System.Guid RunId { get; set; } = default!;

        /// <summary>
        /// Gets the source state.
        /// </summary>
        [JsonProperty("sourceState", Required = Required.DisallowNull)]

        public int SourceState { get; set; } = default!;

        /// <summary>
        /// Gets the destination state
        /// </summary>
        [JsonProperty("destinationState", Required = Required.DisallowNull)]

        public int DestinationState { get; set; } = default!;

        [JsonProperty("trigger", Required = Required.DisallowNull)]
        [Required(AllowEmptyStrings = true)]
        [JsonConverter(typeof(StringEnumConverter))]
        
        public AppTrigger Trigger { get; set; } = default!;

        /// <remarks>
        /// Gets the creation date of this <see cref="RunHistory"/>.
        /// </remarks>
        [JsonProperty("createdDateUtc", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public System.DateTime CreatedDateUtc { get; set; } = default!;
    }
}
