namespace TalviTo.SMI.Tools.Common.ServiceAdapters.Models
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using TalviTo.SMI.Tools.Common.ServiceClients.Models;
    using ApplicationService = TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService;

    /// <summary>
    /// Scan file ready result compiled in disk parsing and database compare.
    /// </summary>
    public class ScanFilesReadyResult
    {
        /// <summary>
        /// ADS error type.
        /// </summary>
        public ScanFileErrorType ScanFileErrorType { get; set; }

        /// <summary>
        /// Run id, null if run is not available in database.
        /// </summary>
        public Guid? RunId { get; set; }

        /// <summary>
        /// Flow Cell Id
        /// </summary>
        public Guid FlowCellId { get; set; }

        /// <summary>
        /// Gets or sets Expected file types.
        /// </summary>
        public ApplicationService.FileTypeEnums FileType { get; set; }

        /// <summary>
        /// Total expected files
        /// </summary>
        public int TotalExpectedFiles { get; set; }

        /// <summary>
        /// Total files on drive.
        /// </summary>
        public int FilesReadyOnDisk { get; set; }

        /// <summary>
        /// Total files in database.
        /// </summary>
        public int FilesReadyInDatabase { get; set; }

        /// <summary>
        /// Scan files found on disk
        /// </summary>
        public List<ScanFile> ScanFilesOnDisk { get; set; } = new List<ScanFile>();

        /// <summary>
        /// Scan files in database
        /// </summary>
        public List<ApplicationService.File> ScanFilesInDatabase { get; set; } = new List<ApplicationService.File>();

        /// <summary>
        /// Scan files that are missing and available on disk
        /// </summary>
        public List<ScanFile> MissingDatabaseScanFiles { get; set; } = new List<ScanFile>();

        /// <summary>
        /// Padding to be applied to the scan area.
        /// </summary>
        public ScanPadding ScanPadding { get; set; } = new ScanPadding();

        /// <summary>
        /// Scan area.
        /// </summary>
        public List<PointF> ScanArea { get; set; } = new List<PointF>();
    }
}
