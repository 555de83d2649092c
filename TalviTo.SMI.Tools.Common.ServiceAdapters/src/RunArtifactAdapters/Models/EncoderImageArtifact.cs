namespace TalviTo.SMI.Tools.Common.ServiceAdapters.RunArtifactAdapters.Models
{
    /// <summary>
    /// Encoder image artifact.
    /// </summary>
    public class EncoderImageArtifact : FlowCellArtifact
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EncoderImageArtifact"/> class.
        /// </summary>
        /// <param name="filePath">File path.</param>
        public EncoderImageArtifact(string filePath)
            : base("smi-flowcell", filePath)
        {
        }
    }
}
