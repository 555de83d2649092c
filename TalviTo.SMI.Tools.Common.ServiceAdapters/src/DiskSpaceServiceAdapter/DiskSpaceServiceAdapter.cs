/*
 * Reports space on the machine's fixed drives. DiskSpaceChecker takes each ready fixed drive,
 * formats its free and total bytes through FormatBytes with the configured decimal format, and
 * flags it through IsDiskSpaceLow with the configured fraction. A failure sets Error and yields
 * null instead of a list.
 */
using System.IO;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.DiskSpaceServiceAdapter
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Microsoft.Extensions.Options;
    using TalviTo.SMI.Common.ServiceAdapters.Events;
    using TalviTo.SMI.Common.ServiceAdapters.Models;
    using TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration;

    /// <summary>
    /// This class is for checking disk space.
    /// </summary>
    public class DiskSpaceServiceAdapter : IDiskSpaceServiceAdapter
    {
        private DiskSpaceSettings diskSpaceSettings;

        /// <summary>
        /// Initializes a new instance of the <see cref="DiskSpaceServiceAdapter"/> class.
        /// </summary>
        /// <param name="diskSpaceSettings">The iOptions collective settings.</param>
        public DiskSpaceServiceAdapter(
            IOptions<DiskSpaceSettings> diskSpaceSettings)
        {
            this.diskSpaceSettings = diskSpaceSettings.Value;
            this.DiskEvent = new BaseEvent();
        }

        /// <summary>
        /// The FormatBytes.
        /// </summary>
        /// <param name="bytes">The bytes<see cref="long"/>.</param>
        /// <param name="decimalFormat">The decimalFormat<see cref="string"/>.</param>
        /// <returns>The <see cref="string"/>.</returns>
        public string FormatBytes(long bytes, string decimalFormat = "F1")
        {
            string[] suf = { "B", "KB", "MB", "GB", "TB" };
            int i = 0;
            double dblAmt = bytes;
            // Divides by 1024 until the value is under 1024 or the TB suffix is reached, e.g. 1536
            // gives "1.5 KB" with F1, and 2^50 bytes stays in TB as "1024.0 TB"; values under
            // 1024, including negatives, stay in B.
            for (; dblAmt >= 1024 && i < suf.Length - 1; i++, dblAmt /= 1024)
            {
            }

            return dblAmt.ToString(decimalFormat) + " " + suf[i];
        }

        /// <summary>
        /// Gets or sets the Error.
        /// </summary>
        public string Error { get; set; }

        /// <summary>
        /// Gets or sets the DiskEvent.
        /// </summary>
        public BaseEvent DiskEvent { get; set; }

        /// <summary>
        /// The IsDiskSpaceLow.
        /// </summary>
        /// <param name="driveName">The driveName<see cref="string"/>.</param>
        /// <param name="percent">The percent<see cref="float"/>.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        public bool IsDiskSpaceLow(string driveName, float percent = .5f)
        {
            DriveInfo driveInfo = new DriveInfo(driveName);
            if (driveInfo != null && driveInfo.IsReady)
            {
                // percent is a fraction of the total size: with 100 GB total and 0.2, the drive is
                // low when under 20 GB is free. A drive that is not ready is reported as not low.
                if (driveInfo.AvailableFreeSpace < driveInfo.TotalSize * percent)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The DiskSpaceChecker.
        /// </summary>
        /// <returns>The <see cref="Task{List{DiskSpace}}"/>.</returns>
        public async Task<List<DiskSpace>> DiskSpaceChecker()
        {
            var doWorkState = new DoWorkState();
            doWorkState.LogEventType = LogEventType.Info;
            doWorkState.LogEventType = LogEventType.Info;
            doWorkState.Message = "Checking disk space";

            try
            {
                var drives = DriveInfo.GetDrives();
                List<DiskSpace> diskSpaceList = new List<DiskSpace>();
                foreach (DriveInfo drive in drives)
                {
                    // Only ready Fixed drives are listed, so removable, network and optical drives
                    // are left out; when none qualify, an empty list is returned rather than null.
                    if (drive.IsReady && drive.DriveType == DriveType.Fixed)
                    {
                        // IsDiskSpaceLow opens the drive again by name and uses the configured
                        // fraction rather than its own default of 0.5.
                        DiskSpace diskSpace = new DiskSpace
                        {
                            DriveName = drive.Name,
                            DriveType = drive.DriveType.ToString(),
                            AvailableFreeSpace = drive.AvailableFreeSpace,
                            AvailableFreeSpaceFormatted = this.FormatBytes(drive.AvailableFreeSpace, diskSpaceSettings.FreeSpaceDecimalFormat),
                            TotalSize = drive.TotalSize,
                            TotalSizeFormatted = this.FormatBytes(drive.TotalSize, diskSpaceSettings.FreeSpaceDecimalFormat),
                            LowFreeSpace = this.IsDiskSpaceLow(drive.Name, diskSpaceSettings.AlertLowDiskSpacePercent)
                        };

                        diskSpaceList.Add(diskSpace);
                    }
                }

                return diskSpaceList;
            }
            catch (System.Exception ex)
            {
                this.Error = "Exception checking disk space. " + ex.Message;
                // Null, not an empty list, signals failure; the message is kept in Error.
                return null;
            }
        }
    }
}
