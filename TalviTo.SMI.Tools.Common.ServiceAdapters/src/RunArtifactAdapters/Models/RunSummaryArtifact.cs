namespace TalviTo.SMI.Tools.Common.ServiceAdapters.RunArtifactAdapters.Models
{
    /// <summary>
    /// Run summary artifact.
    /// </summary>
    public class RunSummaryArtifact : FlowCellArtifact
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RunSummaryArtifact"/> class.
        /// </summary>
        /// <param name="filePath">File path.</param>
        public RunSummaryArtifact(string filePath)
            : base("smi-flowcell", filePath)
        {
        }
    }
}
