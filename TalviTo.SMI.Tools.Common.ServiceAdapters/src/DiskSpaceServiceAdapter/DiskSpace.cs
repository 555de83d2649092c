/*
 * Carries one drive's name, type and sizes, each size held both as a raw number and as a
 * preformatted string, plus a low-free-space flag.
 */
namespace TalviTo.SMI.Tools.Common.ServiceAdapters.DiskSpaceServiceAdapter
{
    public class DiskSpace
    {
        public string DriveName { get; set; }
        public string DriveType { get; set; }
        public long TotalSize { get; set; }
        public string TotalSizeFormatted { get; set; }
        public long AvailableFreeSpace { get; set; }
        public string AvailableFreeSpaceFormatted { get; set; }
        public bool LowFreeSpace { get; set; }
    }
}
