using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService
{
    [GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public class DeleteFieldOfViewsRequest 
    {
        /// <remarks>
        /// Gets the Id of the associated <see cref="FlowCell"/>.
        /// </remarks>
        [JsonProperty("flowCellId", Required = Required.DisallowNull)]
        [Required]
        public System.Guid FlowCellId { get; set; } = default!;

        /// <remarks>
        /// One or more FoV ids to delete.
        /// </remarks>
        [JsonProperty("fieldOfViewIds", Required = Required.DisallowNull)]
        [Required]
        public System.Collections.Generic.ICollection<System.Guid> FieldOfViewIds { get; set; } = new System.Collections.ObjectModel.Collection<System.Guid>();
    }
}
