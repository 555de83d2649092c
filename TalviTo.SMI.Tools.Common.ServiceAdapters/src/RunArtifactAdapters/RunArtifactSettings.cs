namespace TalviTo.SMI.Tools.Common.ServiceAdapters.RunArtifactAdapters
{
    /// <summary>
    /// Settings describing where and how run artifacts are found on the data drive.
    /// </summary>
    public class RunArtifactSettings
    {
        /// <summary>
        /// Gets or sets the data drive root.
        /// </summary>
        public string DataDriveRoot { get; set; } = "D:\\";

        /// <summary>
        /// Gets or sets the artifact watchdog interval in milliseconds.
        /// </summary>
        public int ArtifactWatchdogIntervalMs { get; set; } = 300000;

        /// <summary>
        /// Gets or sets the collection state watchdog interval in milliseconds.
        /// </summary>
        public int CollectionStateWatchdogIntervalMs { get; set; } = 60000;

        /// <summary>
        /// Gets or sets the batch registration retry limit.
        /// </summary>
        public int BatchRegistrationRetryLimit { get; set; } = 10;

        /// <summary>
        /// Gets or sets the run folder prefix.
        /// </summary>
        public string SMIRunPrefix { get; set; } = "Run_";

        /// <summary>
        /// Gets or sets the run folder data delimiter.
        /// </summary>
        public char SMIRunDataDelimiter { get; set; } = '_';

        /// <summary>
        /// Gets or sets the tissue find folder name.
        /// </summary>
        public string TissueFindFolderName { get; set; } = "TissueScan";

        /// <summary>
        /// Gets or sets the preview scan folder name.
        /// </summary>
        public string PreviewScanFolderName { get; set; } = "PreviewScan";

        /// <summary>
        /// Gets or sets the image folder name.
        /// </summary>
        public string ImageFolderName { get; set; } = "Images";

        /// <summary>
        /// Gets or sets the preview scan fovs file search pattern.
        /// </summary>
        public string PreviewScanFovsFileSearchPattern { get; set; } = "MappedPreviewScan*.fovs.csv";

        /// <summary>
        /// Gets or sets the relative directory of the preview scan fovs file.
        /// </summary>
        public string PreviewScanFovsFileDirRelative { get; set; } = "..\\Logs";

        /// <summary>
        /// Gets or sets the relative timestamp directory.
        /// </summary>
        public string TimestampDirRelative { get; set; } = "..\\..\\";

        /// <summary>
        /// Gets or sets the morphology folder name.
        /// </summary>
        public string MorphologyFolderName { get; set; } = "CellStatsDir";

        /// <summary>
        /// Gets or sets the 2D morphology folder name.
        /// </summary>
        public string Morphology2DFolderName { get; set; } = "Morphology2D";

        /// <summary>
        /// Gets or sets the morphology fovs file search pattern.
        /// </summary>
        public string MorphologyFovsFileSearchPattern { get; set; } = "SpatialProfiling*.fovs.csv";

        /// <summary>
        /// Gets or sets the relative directory of the morphology fovs file.
        /// </summary>
        public string MorphologyFovsFileDirRelative { get; set; } = "..\\Logs";

        /// <summary>
        /// Gets or sets the cell composite folder name.
        /// </summary>
        public string MorphologyCellCompositeFolderName { get; set; } = "CellComposite";

        /// <summary>
        /// Gets or sets the cell overlay folder name.
        /// </summary>
        public string MorphologyCellOverlayFolderName { get; set; } = "CellOverlay";

        /// <summary>
        /// Gets or sets the 3D morphology folder name.
        /// </summary>
        public string Morphology3DFolderName { get; set; } = "Morphology3D";

        /// <summary>
        /// Gets or sets the spot file folder name.
        /// </summary>
        public string SpotFileFolderName { get; set; } = "SpotFiles";

        /// <summary>
        /// Gets or sets the projection folder name.
        /// </summary>
        public string ProjectionFolderName { get; set; } = "ProjDir";

        /// <summary>
        /// Gets or sets the projection filter search pattern.
        /// </summary>
        public string ProjectionFilterSearchPattern { get; set; } = "*C001*";

        /// <summary>
        /// Gets or sets the protein data folder name.
        /// </summary>
        public string ProteinDataFolderName { get; set; } = "ProteinDir";

        /// <summary>
        /// Gets or sets the encoder mask folder name.
        /// </summary>
        public string EncoderMaskFolderName { get; set; } = "EncoderMask";

        /// <summary>
        /// Gets or sets the encoder image folder name.
        /// </summary>
        public string EncoderImageFolderName { get; set; } = "EncodedImages";

        /// <summary>
        /// Gets or sets the run summary folder name.
        /// </summary>
        public string RunSummaryFolderName { get; set; } = "RunSummary";

        /// <summary>
        /// Gets or sets the run level logs folder name.
        /// </summary>
        public string RunLevelLogsFolderName { get; set; } = "Logs";

        /// <summary>
        /// Gets or sets the final artifact propagation delay in milliseconds.
        /// </summary>
        public int FinalArtifactPropagationDelayMs { get; set; } = 30000;

        /// <summary>
        /// Gets or sets the run summary file search filter.
        /// </summary>
        public string RunSummaryFileSearchFilter { get; set; } = "*_Quality_Summary.txt";

        /// <summary>
        /// Gets or sets a value indicating whether run summary telemetry is enabled.
        /// </summary>
        public bool EnableRunSummaryTelemetry { get; set; } = true;

        /// <summary>
        /// Gets or sets the maximum manifest artifact count.
        /// </summary>
        public int MaxManifestArtifactCount { get; set; } = 15000;

        /// <summary>
        /// Gets or sets the format string mapping a 2D morphology FOV index to its output folder.
        /// </summary>
        public string Morphology2DFOVIndexToOutputFolderFormatString { get; set; } = "D5";
    }
}
