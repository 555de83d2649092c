/*
 * Groups the pre-install switches together with three string parameters. Every bool defaults to
 * false, so a check runs only when configuration turns it on. The strings default to "C:", an
 * empty string and "Production".
 */
namespace TalviTo.SMI.Install.Bootstrapper.Configuration
{
    /// <summary>
    /// Switches for the checks made before the updates are applied.
    /// </summary>
    public class PreInstallSettings
    {
        public bool CheckDiskSpace { get; set; }
        /// <summary>
        /// A drive letter with a colon and no trailing backslash.
        /// </summary>
        public string InstallDrive { get; set; } = "C:";
        public bool EnsureServicesRunning { get; set; }
        public bool EnsureHardwareServiceRunning { get; set; }
        public bool CheckIdleState { get; set; }
        public bool CheckHardwareIdleState { get; set; }
        public bool BatchCompleteness { get; set; }
        public bool CloseBrowser { get; set; }
        public bool ClearBrowserCache { get; set; }
        public bool CheckNetworkCommunication { get; set; }
        public bool BackupConfiguration { get; set; }
        /// <summary>
        /// Empty by default, and nothing in this class validates it.
        /// </summary>
        public string BackupConfigurationDestination { get; set; } = "";
        public bool BackupDatabase { get; set; }
        public bool CheckEnvironmentState { get; set; }
        public string ExpectedEnvironment { get; set; } = "Production";
        public bool CheckDeviceSerialNumber { get; set; }
        public bool CheckLocalConfigDependency { get; set; }
        public bool DeletePreviousInstalls { get; set; }
    }
}
