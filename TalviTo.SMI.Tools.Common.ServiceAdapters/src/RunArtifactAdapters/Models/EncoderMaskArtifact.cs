namespace TalviTo.SMI.Tools.Common.ServiceAdapters.RunArtifactAdapters.Models
{
    /// <summary>
    /// Encoder mask artifact.
    /// </summary>
    public class EncoderMaskArtifact : FlowCellArtifact
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EncoderMaskArtifact"/> class.
        /// </summary>
        /// <param name="filePath">File path.</param>
        public EncoderMaskArtifact(string filePath)
            : base("smi-flowcell", filePath)
        {
        }
    }
}
