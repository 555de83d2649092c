namespace TalviTo.SMI.Tools.Common.ServiceAdapters.RunArtifactAdapters.Models
{
    /// <summary>
    /// 2D morphology artifact.
    /// </summary>
    public class Morphology2DArtifact : FlowCellArtifact
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Morphology2DArtifact"/> class.
        /// </summary>
        /// <param name="filePath">File path.</param>
        public Morphology2DArtifact(string filePath)
            : base("smi-morphology-visualization", filePath)
        {
        }
    }
}
