namespace TalviTo.SMI.Tools.Common.ServiceAdapters.RunArtifactAdapters.Models
{
    /// <summary>
    /// 3D morphology artifact.
    /// </summary>
    public class Morphology3DArtifact : FlowCellArtifact
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Morphology3DArtifact"/> class.
        /// </summary>
        /// <param name="filePath">File path.</param>
        public Morphology3DArtifact(string filePath)
            : base("smi-flowcell", filePath)
        {
        }
    }
}
