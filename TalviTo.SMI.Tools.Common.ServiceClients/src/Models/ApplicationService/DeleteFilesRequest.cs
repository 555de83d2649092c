using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService
{
    [GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public class DeleteFilesRequest 
    {
        [JsonProperty("flowCellId", Required = Required.DisallowNull)]
        [Required]
        public System.Guid FlowCellId { get; set; } = default!;

        /// <remarks>
        /// Gets or sets the slide identifier (may be <see langword="null" />).
        /// </remarks>
        [JsonProperty("slideId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string? SlideId { get; set; }

        [JsonProperty("files", Required = Required.DisallowNull)]
        [Required]
        public System.Collections.Generic.ICollection<TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService.File> Files { get; set; } = new System.Collections.ObjectModel.Collection<TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService.File>();
    }
}
