namespace TalviTo.SMI.Tools.Common.ServiceAdapters.RunArtifactAdapters.Models
{
    /// <summary>
    /// Preview scan artifact.
    /// </summary>
    public class PreviewScanArtifact : FlowCellArtifact
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PreviewScanArtifact"/> class.
        /// </summary>
        /// <param name="filePath">File path.</param>
        public PreviewScanArtifact(string filePath)
            : base("smi-preview-scan", filePath)
        {
        }
    }
}
