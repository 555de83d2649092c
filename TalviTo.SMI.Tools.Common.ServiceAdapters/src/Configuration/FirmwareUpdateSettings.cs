/*
 * Firmware update options for the SMI boards: flags that allow a downgrade or force an update,
 * paths beginning with SMI_HOME to the update executable and image directory, the image extension,
 * and target fluidics and optics versions. The regular expressions use their first capture group
 * to pull a three-part dotted number such as 1.2.0 from a line labelled Optics or Fluidics Board
 * FW Version. The integers bound query and update timeouts, reset latency and connection retries.
 */
namespace TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration
{
    public class FirmwareUpdateSettings
    {
        public bool AllowSMIBoardDowngrade { get; set; }

        public bool ForceSMIBoardUpdate { get; set; }

        public string SMIBoardUpdateExePath { get; set; } = @"SMI_HOME\EngTool\HWTestApp.exe";

        public string SMIBoardFimrwareImageDirectory { get; set; } = @"SMI_HOME\Tools\FWRelease";

        public string SMIBoardFirmwareImageExtension { get; set; } = ".bin";

        public string TargetVersionFluidics { get; set; } = "1.2.0";

        public string TargetVersionOptics { get; set; } = "1.2.0";

        public string OpticsVersionLineSearchRegex { get; set; } = @"Optics Board FW Version:\s*(\d+\.\d+\.\d+)";

        public string FluidicsVersionLineSearchRegex { get; set; } = @"Fluidics Board FW Version:\s*(\d+\.\d+\.\d+)";

        public string VersionIsolationRegex { get; set; } = @"(\d+\.\d+\.\d+)";

        public int SMIBoardQueryTimeout { get; set; } = 10000;

        public int SMIBoardUpdateTimeout { get; set; } = 600000;

        public int SMIBoardResetLatency { get; set; } = 35000;

        public int SMIBoardConnectionAttemptRetryLimit { get; set; } = 3;
    }
}
