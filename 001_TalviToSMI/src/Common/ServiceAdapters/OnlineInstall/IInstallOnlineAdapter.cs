using TalviTo.SMI.Common.Install;
using TalviTo.SMI.Common.ProcessManager.Models;
using TalviTo.SMI.Common.ServiceAdapters.Events;
using TalviTo.SMI.Common.Settings;

namespace TalviTo.SMI.Common.ServiceAdapters.OnlineInstall;

public interface IInstallOnlineAdapter
{
    string Error { get; set; }
    BaseEvent InstallOnlineEvent { get; set; }
    string GetUpdateType(string defaultUpdateType = "prod");
    string GetUpdateVersion(string defaultUpdateVersion = "");
    string GetSetupVersion(string defaultSetupVersion = "");
    Task<string?> GetNextVersion();
    Task<string?> GetSetupVersion();
    Task<InstallResult> InstallUpdate(bool Force = false, bool Quiet = false);
    Task<Dictionary<string, MicrosoftUpdate>?> GetMicrosoftUpdates();
    Task<InstallResult> InstallMicrosoftUpdates();
    Task<bool> MicrosoftUpdateExists(MicrosoftUpdate update);
    Task<bool> MicrosoftUpdateDownload(MicrosoftUpdate update);
    Task<ProcessResult> MicrosoftUpdateInstall(MicrosoftUpdate update);
}
