namespace TalviTo.SMI.Tools.Common.ServiceAdapters.RunArtifactAdapters.Models
{
    /// <summary>
    /// Artifact belonging to a flow cell.
    /// </summary>
    public class FlowCellArtifact
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FlowCellArtifact"/> class.
        /// </summary>
        /// <param name="schemaType">Schema type.</param>
        /// <param name="filePath">File path.</param>
        public FlowCellArtifact(string schemaType, string filePath)
        {
            // Each subclass fixes the schema type, and several share "smi-flowcell", so the schema
            // type alone does not tell the artifact kind apart. Channel starts at 0 and
            // RegisteredWithDatabase at false.
            SchemaType = schemaType;
            FilePath = filePath;
        }

        /// <summary>
        /// Gets or sets the channel.
        /// </summary>
        public int Channel { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the artifact is registered with the database.
        /// </summary>
        public bool RegisteredWithDatabase { get; set; }

        /// <summary>
        /// Gets or sets the schema type.
        /// </summary>
        public string SchemaType { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the file path.
        /// </summary>
        public string FilePath { get; set; } = string.Empty;
    }
}
