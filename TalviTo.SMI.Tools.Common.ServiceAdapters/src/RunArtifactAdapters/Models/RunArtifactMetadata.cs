namespace TalviTo.SMI.Tools.Common.ServiceAdapters.RunArtifactAdapters.Models
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Artifacts and metadata collected for a run.
    /// </summary>
    public class RunArtifactMetadata
    {
        /// <summary>
        /// Gets or sets the run id.
        /// </summary>
        public Guid RunId { get; set; } = Guid.Empty;

        /// <summary>
        /// Gets or sets the preview scan root.
        /// </summary>
        public string PreviewScanRoot { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the spatial profiling root.
        /// </summary>
        public string SpatialProfilingRoot { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the map of flow cell slot to flow cell id.
        /// </summary>
        public Dictionary<int, Guid> FlowCellSlotMap { get; set; } = new Dictionary<int, Guid>();

        /// <summary>
        /// Gets or sets the flow cell artifacts by slot.
        /// </summary>
        public Dictionary<int, FlowCellArtifactMetadata> FlowCellArtifacts { get; set; } = new Dictionary<int, FlowCellArtifactMetadata>();
    }
}
