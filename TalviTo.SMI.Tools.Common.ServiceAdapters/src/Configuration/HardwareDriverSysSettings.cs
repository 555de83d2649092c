/*
 * Settings describing where to search for a driver .sys file (drive, wildcard root folder,
 * Hardware subfolder, file name), the sc.exe service-control command, a sleep interval, and
 * switches for running that command and deleting the files.
 */
namespace TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration
{
    public class HardwareDriverSysSettings
    {
        public string SearchDrive { get; set; } = @"C:\";

        public string SearchRoot { get; set; } = "Gemini*";

        public string HardwareFolder { get; set; } = "Hardware";

        public string DriverSysFileName { get; set; } = "TalviTo.SMI.Services.Hardware.sys";

        public string ServiceControlCommand { get; set; } = "sc.exe";

        public int DriverServiceSleepMilliseconds { get; set; } = 3000;

        public bool RunServiceControl { get; set; } = true;

        public bool DeleteSysFiles { get; set; } = true;
    }
}
