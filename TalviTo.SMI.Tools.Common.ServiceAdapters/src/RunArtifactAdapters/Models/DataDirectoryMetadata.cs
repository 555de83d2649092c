namespace TalviTo.SMI.Tools.Common.ServiceAdapters.RunArtifactAdapters.Models
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// Metadata for a run data directory.
    /// </summary>
    public class DataDirectoryMetadata
    {
        /// <summary>
        /// Gets or sets the root directory.
        /// </summary>
        public DirectoryInfo RootDirectoryInfo { get; set; }

        /// <summary>
        /// Gets or sets the data directory type.
        /// </summary>
        public ArtifactTreeType DataDirectoryType { get; set; }

        /// <summary>
        /// Gets or sets the run id.
        /// </summary>
        public Guid RunId { get; set; } = Guid.Empty;

        /// <summary>
        /// Gets or sets the artifact tags.
        /// </summary>
        public List<AtoMxArtifactTag> AtoMxTags { get; set; } = new List<AtoMxArtifactTag>();

        /// <summary>
        /// Gets or sets the flow cell slots present.
        /// </summary>
        public List<int> SlotsPresent { get; set; } = new List<int>();
    }
}
