namespace TalviTo.SMI.Tools.Common.ServiceAdapters.RunArtifactAdapters.Models
{
    /// <summary>
    /// Spot file artifact.
    /// </summary>
    public class SpotFileArtifact : FlowCellArtifact
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SpotFileArtifact"/> class.
        /// </summary>
        /// <param name="filePath">File path.</param>
        public SpotFileArtifact(string filePath)
            : base("smi-flowcell", filePath)
        {
        }
    }
}
