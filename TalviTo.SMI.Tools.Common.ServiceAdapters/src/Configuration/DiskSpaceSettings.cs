namespace TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration
{
    /// <summary>
    /// Delay is in milliseconds.
    /// </summary>
    public class DiskSpaceSettings
    {
        /// <summary>
        /// Gets or sets the CheckDiskSpaceDelay.
        /// </summary>
        public int CheckDiskSpaceDelay { get; set; } = 60000;

        /// <summary>
        /// Gets or sets the AlertLowDiskSpacePercent.
        /// </summary>
        public float AlertLowDiskSpacePercent { get; set; } = .2f; // this is amount of free space remaining

        /// <summary>
        /// Gets or sets the FreeSpaceDecimalFormat.
        /// </summary>
        public string FreeSpaceDecimalFormat { get; set; } = "F1";
    }
}
