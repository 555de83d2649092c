namespace TalviTo.SMI.Tools.Common.ServiceAdapters.RunArtifactAdapters
{
    /// <summary>
    /// Run artifact data converter.
    /// </summary>
    public class RunArtifactDataConverter
    {
        private string _dataRoot;

        /// <summary>
        /// Initializes a new instance of the <see cref="RunArtifactDataConverter"/> class.
        /// </summary>
        /// <param name="dataDriveRoot">Data drive root.</param>
        public RunArtifactDataConverter(string dataDriveRoot)
        {
            // Stored exactly as given. No null check or path normalisation is done here.
            _dataRoot = dataDriveRoot;
        }
    }
}
