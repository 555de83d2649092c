namespace TalviTo.SMI.Common.ServiceAdapters.OnlineInstall;

public interface IInstallOnlineAdapter
{
    string Error { get; set; }
    Task<string?> GetNextVersion();
    Task<string?> GetSetupVersion();
}
