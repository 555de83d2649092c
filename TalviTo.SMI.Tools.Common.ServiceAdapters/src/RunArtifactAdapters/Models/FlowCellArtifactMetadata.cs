namespace TalviTo.SMI.Tools.Common.ServiceAdapters.RunArtifactAdapters.Models
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Artifacts and metadata collected for a single flow cell.
    /// </summary>
    public class FlowCellArtifactMetadata
    {
        /// <summary>
        /// Gets or sets the flow cell slot.
        /// </summary>
        public int FlowCellSlot { get; set; }

        /// <summary>
        /// Gets or sets the number of fovs.
        /// </summary>
        public int NumFovs { get; set; }

        /// <summary>
        /// Gets or sets the run id.
        /// </summary>
        public Guid RunId { get; set; } = Guid.Empty;

        /// <summary>
        /// Gets or sets the flow cell id.
        /// </summary>
        public Guid FlowCellId { get; set; } = Guid.Empty;

        /// <summary>
        /// Gets or sets the flow cell name.
        /// </summary>
        public string FlowCellName { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the run data directory metadata.
        /// </summary>
        public List<DataDirectoryMetadata> RunMetadata { get; set; } = new List<DataDirectoryMetadata>();

        /// <summary>
        /// Gets or sets the preview scan root.
        /// </summary>
        public string PreviewScanRoot { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the spatial profiling root.
        /// </summary>
        public string SpatialProfilingRoot { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the preview scan artifacts.
        /// </summary>
        public List<PreviewScanArtifact> PreviewScanArtifacts { get; set; } = new List<PreviewScanArtifact>();

        /// <summary>
        /// Gets or sets the 2D morphology artifacts.
        /// </summary>
        public List<Morphology2DArtifact> Morphology2DArtifacts { get; set; } = new List<Morphology2DArtifact>();

        /// <summary>
        /// Gets or sets the 3D morphology artifacts.
        /// </summary>
        public List<Morphology3DArtifact> Morphology3DArtifacts { get; set; } = new List<Morphology3DArtifact>();

        /// <summary>
        /// Gets or sets the spot file artifacts.
        /// </summary>
        public List<SpotFileArtifact> SpotFileArtifacts { get; set; } = new List<SpotFileArtifact>();

        /// <summary>
        /// Gets or sets the encoder image artifacts.
        /// </summary>
        public List<EncoderImageArtifact> EncoderImageArtifacts { get; set; } = new List<EncoderImageArtifact>();

        /// <summary>
        /// Gets or sets the encoder mask artifacts.
        /// </summary>
        public List<EncoderMaskArtifact> EncoderMaskArtifacts { get; set; } = new List<EncoderMaskArtifact>();

        /// <summary>
        /// Gets or sets the run summary artifacts.
        /// </summary>
        public List<RunSummaryArtifact> RunSummaryArtifacts { get; set; } = new List<RunSummaryArtifact>();
    }
}
