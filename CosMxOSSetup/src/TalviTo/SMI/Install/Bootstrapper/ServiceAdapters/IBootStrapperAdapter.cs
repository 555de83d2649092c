/*
 * Declares the installer workflow as asynchronous steps that each return a nullable InstallResult,
 * plus the latest-version query. Each step that needs the serial number takes it as a parameter.
 */
using System.Threading.Tasks;
using TalviTo.SMI.Common.Install;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Events;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Models;

namespace TalviTo.SMI.Install.Bootstrapper.ServiceAdapters
{
    /// <summary>
    /// The bootstrapper workflow: the steps the installer window runs and the latest-version query.
    /// </summary>
    public interface IBootStrapperAdapter
    {
        BootstrapperEvent BootstrapperEvent { get; set; }
        string[] GetStepNames();
        /// <summary>
        /// updateType defaults to an empty string here, while GeneralSettings.UpdateType defaults
        /// to "prod".
        /// </summary>
        Task<SoftwareVersion?> GetLatestVersion(string updateType = "");
        Task<InstallResult?> PreInstallation(string serialNumber);
        Task<InstallResult?> CloseBrowser();
        Task<InstallResult?> StopCosMx();
        /// <summary>
        /// Both optional strings default to empty when the caller leaves them out.
        /// </summary>
        Task<InstallResult?> ApplyUpdates(string version, string updateType = "", string localPackageFile = "");
        Task<InstallResult?> PostInstallation(string serialNumber, bool enableTelemetry);
        Task<InstallResult?> StartCosMx();
        Task<InstallResult?> OpenBrowser();
    }
}
