/*
 * Holds the options bound through IOptions that steer online installs: which sync, backup,
 * wyUpdate and prompt steps to skip, the update channel and version, server and file locations,
 * and the HTTP and process timeouts.
 */
namespace TalviTo.SMI.Common.ServiceAdapters.OnlineInstall.Configuration;

public class InstallOnlineSettings
{
    public bool SkipSyncUpdateFiles { get; set; } = false;
    public bool SkipWyUpdate { get; set; } = false;
    public bool SkipBackup { get; set; } = false;
    public bool SkipFinishPrompt { get; set; } = false;
    /// <summary>
    /// This is only the fallback channel, because a non-empty UpdateType in the instrument settings
    /// overrides it, and the result is lower-cased.
    /// </summary>
    public string UpdateType { get; set; } = "prod";
    public string UpdateVersion { get; set; } = "latest";
    public string SetupFolder { get; set; } = @"C:\CosMxSetup";
    public string ServerUrl { get; set; } = @"http://setup.example/CosMx";
    public string SetupUrl { get; set; } = @"http://setup.example/CosMx/prod/Setup";
    public string wyUpdateUrl { get; set; } = @"http://setup.example/CosMx/prod/wyUpdate";
    public int HttpTimeoutSeconds { get; set; } = 10;
    public string ClientWyc { get; set; } = "client.wyc";
    public string WyUpdateExe { get; set; } = "wyupdate.exe";
    public string WyServerWys { get; set; } = "wyserver.wys";
    public int UpdateTimeoutSeconds { get; set; } = -1;
    /// <summary>
    /// Format string with placeholders 0 to 5, filled with server URL, update type, next version,
    /// server file name, server URL and update type.
    /// </summary>
    public string wyUpdateArgs { get; set; } = "";
}
