/*
 * Drives online updates for the instrument, starting from a downloaded setup-groups manifest that
 * yields the version assigned to the instrument's serial number. An install backs up the current
 * version, fetches wyUpdate's client file and executable, and runs wyUpdate with formatted
 * arguments. A second path downloads a manifest of Microsoft updates, checks each against
 * installed hotfixes or .NET runtimes, then downloads, optionally checksum-validates and silently
 * installs the missing ones. Progress goes out as DoWorkState messages on InstallOnlineEvent, and
 * failures set the shared Error property and return null, false or a failed InstallResult.
 */
using System.IO;
using System.Text.Json;
using System.Xml.Serialization;
using Microsoft.Extensions.Options;
using Microsoft.Win32;
using TalviTo.SMI.Common.Environment;
using TalviTo.SMI.Common.Install;
using TalviTo.SMI.Common.ProcessManager;
using TalviTo.SMI.Common.ProcessManager.Models;
using TalviTo.SMI.Common.RegistryAdapter;
using TalviTo.SMI.Common.ServiceAdapters.GatherLogs;
using TalviTo.SMI.Common.ServiceAdapters.Events;
using TalviTo.SMI.Common.ServiceAdapters.Models;
using TalviTo.SMI.Common.ServiceAdapters.OnlineInstall.Configuration;
using TalviTo.SMI.Common.Settings;
using System.Diagnostics;
using System.IO.Compression;

namespace TalviTo.SMI.Common.ServiceAdapters.OnlineInstall;

public class InstallOnlineAdapter : IInstallOnlineAdapter
{
    /// <summary>
    /// Every collaborator arrives by injection and the options are unwrapped once.
    /// InstallOnlineEvent is created here so handlers can subscribe before any method runs.
    /// </summary>
    public InstallOnlineAdapter(IMicrosoftUpdatesManagement microsoftUpdatesManagement, ISetupGroupsManagement setupGroupsManagement, IInstrumentSettingsManagement instrumentSettingsManagement,
        IVersionSettingsManagement versionSettingsManagement, IDownloadAdapter downloadAdapter, IGatherLogsAdapter gatherLogsAdapter, IProcessMgr processMgr,
        IOptions<InstallOnlineSettings> installOnlineSettings, IRegistryAdapter registryAdapter)
    {
        this.microsoftUpdatesManagement = microsoftUpdatesManagement;
        this.setupGroupsManagement = setupGroupsManagement;
        this.instrumentSettingsManagement = instrumentSettingsManagement;
        this.versionSettingsManagement = versionSettingsManagement;
        this.downloadAdapter = downloadAdapter;
        this.gatherLogsAdapter = gatherLogsAdapter;
        this.processMgr = processMgr;
        this.installOnlineSettings = installOnlineSettings.Value;
        this.registryAdapter = registryAdapter;
        InstallOnlineEvent = new BaseEvent();
    }

    /// <summary>
    /// Relays each non-empty process output line as an information message prefixed "wyUpdate
    /// Progress"; null or empty lines raise nothing.
    /// </summary>
    private void OutputHandler(object sendingProcess, DataReceivedEventArgs outLine)
    {
        DoWorkState state = new() { LogEventType = LogEventType.Information };
        if (!String.IsNullOrEmpty(outLine.Data))
        {
            state.LogEventType = LogEventType.Information;
            state.Message = $"wyUpdate Progress: {outLine.Data}";
            InstallOnlineEvent.TriggerEvent(state);
        }
    }

    /// <summary>
    /// Reads the instrument settings on every call, and a non-empty stored UpdateType wins over the
    /// default. The result is lower-cased, so "Beta" becomes "beta" before it is put into URLs.
    /// </summary>
    public string GetUpdateType(string defaultUpdateType = "prod")
    {
        string updateType = defaultUpdateType;

        InstrumentSettings instrumentSettings = instrumentSettingsManagement.Read();
        if (!String.IsNullOrEmpty(instrumentSettings.UpdateType))
        {
            updateType = instrumentSettings.UpdateType;
        }

        return updateType.ToLower();
    }

    /// <summary>
    /// Same override rule as GetUpdateType, but the value keeps its case. With no stored value and
    /// no argument the result is an empty string.
    /// </summary>
    public string GetUpdateVersion(string defaultUpdateVersion = "")
    {
        string updateVersion = defaultUpdateVersion;

        InstrumentSettings instrumentSettings = instrumentSettingsManagement.Read();
        if (!String.IsNullOrEmpty(instrumentSettings.UpdateVersion))
        {
            updateVersion = instrumentSettings.UpdateVersion;
        }

        return updateVersion;
    }

    /// <summary>
    /// Stored SetupVersion wins when non-empty; otherwise the given default is returned unchanged.
    /// </summary>
    public string GetSetupVersion(string defaultSetupVersion = "")
    {
        string setupVersion = defaultSetupVersion;

        InstrumentSettings instrumentSettings = instrumentSettingsManagement.Read();
        if (!String.IsNullOrEmpty(instrumentSettings.SetupVersion))
        {
            setupVersion = instrumentSettings.SetupVersion;
        }

        return setupVersion;
    }

    /// <summary>
    /// Refreshes the local setup-groups file and looks up the version assigned to this serial
    /// number. Returns null with Error set on a download failure, a failed lookup or any exception.
    /// </summary>
    private async Task<string?> SyncNextVersion()
    {
        DoWorkState state = new() { LogEventType = LogEventType.Information };

        string? version = null;
        // Kept so the error message still has a value if reading the instrument settings throws
        // before the serial number is known.
        string serialNumber = "unknown";
        string updateType = installOnlineSettings.UpdateType;

        try
        {
            InstrumentSettings instrumentSettings = instrumentSettingsManagement.Read();
            serialNumber = instrumentSettings.InstrumentSN;
            updateType = GetUpdateType(updateType);

            //Sync setupgroups - do this every time regardless of install/setup version
            string setupGroupsFilePath = setupGroupsManagement.GetConfigurationFilePath();
            // SetupUrl is a format string whose placeholder 0 receives the lower-cased update
            // type. For example, "base/{0}/Setup" with "beta" becomes "base/beta/Setup", and
            // "/setupgroups.json" is then appended.
            string setupGroupsUrl = string.Format(installOnlineSettings.SetupUrl, updateType);

            setupGroupsUrl += "/setupgroups.json";

            // The state object is reused, so every later message in this method stays hidden from
            // the user too.
            state.ShowMessageToUser = false;
            state.Message = $"setupGroupsUrl: {setupGroupsUrl}";
            InstallOnlineEvent.TriggerEvent(state);

            if (!installOnlineSettings.SkipSyncUpdateFiles)
            {
                state.Message = $"Downloading latest {setupGroupsFilePath}";
                InstallOnlineEvent.TriggerEvent(state);

                bool? downloadSuccess = await downloadAdapter.DownloadFile(setupGroupsUrl, setupGroupsFilePath, installOnlineSettings.HttpTimeoutSeconds);
                // Only an explicit false aborts; a null result falls through to reading whatever
                // file is already on disk.
                if (downloadSuccess is false)
                {
                    Error = downloadAdapter.Error;
                    return null;
                }
            }

            state.Message = $"Looking up latest version for serial number {serialNumber}";
            InstallOnlineEvent.TriggerEvent(state);

            // When syncing is skipped, this reads the previously downloaded copy at the same path.
            version = setupGroupsManagement.GetLatestBySerialNumber(setupGroupsFilePath, serialNumber);
            if (version is null)
            {
                Error = setupGroupsManagement.Error;
                return null;
            }

            return version;
        }
        catch (Exception e)
        {
            Error = $"An error occurred getting next online version for serial number {serialNumber}. {e.Message}";
            return null;
        }
    }

    /// <summary>
    /// Performs the same manifest refresh as SyncNextVersion, but returns the SetupVersion of the
    /// last group matched for the serial number. It returns null with Error set on failure, and
    /// also null with Error untouched when no groups match. An empty match list makes Last throw,
    /// which ends in the catch.
    /// </summary>
    private async Task<string?> SyncSetupVersion()
    {
        DoWorkState state = new() { LogEventType = LogEventType.Information };

        string? setupVersion = null;
        string serialNumber = "unknown";
        string updateType = installOnlineSettings.UpdateType;

        try
        {
            InstrumentSettings instrumentSettings = instrumentSettingsManagement.Read();
            serialNumber = instrumentSettings.InstrumentSN;
            updateType = GetUpdateType(updateType);

            //Sync setupgroups - do this every time regardless of install/setup version
            string setupGroupsFilePath = setupGroupsManagement.GetConfigurationFilePath();
            string setupGroupsUrl = string.Format(installOnlineSettings.SetupUrl, updateType);

            setupGroupsUrl += "/setupgroups.json";

            state.ShowMessageToUser = false;
            state.Message = $"setupGroupsUrl: {setupGroupsUrl}";
            InstallOnlineEvent.TriggerEvent(state);

            if (!installOnlineSettings.SkipSyncUpdateFiles)
            {
                state.Message = $"Downloading latest {setupGroupsFilePath}";
                InstallOnlineEvent.TriggerEvent(state);

                bool? downloadSuccess = await downloadAdapter.DownloadFile(setupGroupsUrl, setupGroupsFilePath, installOnlineSettings.HttpTimeoutSeconds);
                if (downloadSuccess is false)
                {
                    Error = downloadAdapter.Error;
                    return null;
                }
            }

            state.Message = $"Looking up setup version for serial number {serialNumber}";
            InstallOnlineEvent.TriggerEvent(state);

            var lSetupGroups = setupGroupsManagement.GetGroupsBySerialNumber(setupGroupsFilePath, serialNumber);
            if (lSetupGroups is not null)
            {
                // Relies on list order, because the final matched entry is taken as the latest
                // group.
                var lLatestGroup = lSetupGroups.Last();
                setupVersion = lLatestGroup.SetupVersion;
            }

            return setupVersion;
        }
        catch (Exception e)
        {
            Error = $"An error occurred getting setup version for serial number {serialNumber}. {e.Message}";
            return null;
        }
    }

    /// <summary>
    /// Refreshes the Microsoft updates manifest and returns its Updates dictionary. Unlike the
    /// setup-groups sync, a failed download only logs Error and carries on to read the existing
    /// local file.
    /// </summary>
    private async Task<Dictionary<string, MicrosoftUpdate>?> SyncMicrosoftUpdates()
    {
        DoWorkState state = new() { LogEventType = LogEventType.Information };

        MicrosoftUpdates? microsoftUpdates = null;
        string updateType = installOnlineSettings.UpdateType;

        try
        {
            updateType = GetUpdateType(updateType);

            // Sync microsoft updates manifest - do this every time regardless of install/setup version

            string microsoftUpdatesFilePath = microsoftUpdatesManagement.GetConfigurationFilePath();
            string microsoftUpdatesUrl = string.Format(installOnlineSettings.SetupUrl, updateType);

            microsoftUpdatesUrl += "/MicrosoftUpdates.json";

            state.ShowMessageToUser = false;
            state.Message = $"microsoftUpdatesUrl: {microsoftUpdatesUrl}";
            InstallOnlineEvent.TriggerEvent(state);

            if (!installOnlineSettings.SkipSyncUpdateFiles)
            {
                state.Message = $"Downloading latest {microsoftUpdatesFilePath}";
                InstallOnlineEvent.TriggerEvent(state);

                bool? downloadSuccess = await downloadAdapter.DownloadFile(microsoftUpdatesUrl, microsoftUpdatesFilePath, installOnlineSettings.HttpTimeoutSeconds);
                if (downloadSuccess is false)
                {
                    Error = downloadAdapter.Error;

                    state.LogEventType = LogEventType.Information;
                    state.Message = Error;
                    InstallOnlineEvent.TriggerEvent(state);

                    //continue to read the configuration file even if the file could not be downloaded
                }
            }

            state.LogEventType = LogEventType.Information;
            state.Message = "Reading latest microsoft updates manifest";
            InstallOnlineEvent.TriggerEvent(state);

            // Null here means the file could not be read; the manager's Error replaces any
            // download error recorded above.
            microsoftUpdates = microsoftUpdatesManagement.ReadConfigurationFile(microsoftUpdatesFilePath);
            if (microsoftUpdates is null)
            {
                Error = microsoftUpdatesManagement.Error;
                return null;
            }

            return microsoftUpdates.Updates;
        }
        catch (Exception e)
        {
            Error = $"An error occurred getting latest microsoft updates manifest. {e.Message}";
            return null;
        }
    }

    /// <summary>
    /// Each public entry point just runs its private sync, so every call downloads the manifest
    /// again unless syncing is skipped.
    /// </summary>
    public async Task<string?> GetNextVersion()
    {
        return await SyncNextVersion();
    }

    public async Task<string?> GetSetupVersion()
    {
        return await SyncSetupVersion();
    }

    /// <summary>
    /// Resolves the next version and reads the installed one, then backs up, fetches client.wyc and
    /// wyupdate.exe, sets registry values, runs wyUpdate and maps its exit code to an
    /// InstallResult. Force allows reinstalling or downgrading when the next version is not newer.
    /// Quiet adds "/fromservice" to the arguments. Every early return carries Error as
    /// FailureReason.
    /// </summary>
    public async Task<InstallResult> InstallUpdate(bool Force = false, bool Quiet = false)
    {
        DoWorkState state = new() { LogEventType = LogEventType.Information };
        InstallResult installResult = new();

        string? nextVersion = await SyncNextVersion();
        // An empty string also counts as failure, but SyncNextVersion only sets Error when it
        // returns null.
        if (String.IsNullOrEmpty(nextVersion))
        {
            installResult.Result = false;
            installResult.FailureReason = Error;
            return installResult;
        }

        string updateType = GetUpdateType(installOnlineSettings.UpdateType);
        string serverUrl = installOnlineSettings.ServerUrl;

        try
        {
            VersionSettings? versionSettings = versionSettingsManagement.Read();
            if (versionSettings is null)
            {
                //error occurred reading software version
                Error = "Failed to determine current install version";
                installResult.Result = false;
                installResult.FailureReason = Error;
                return installResult;
            }

            //Archive current install - do this every time regardless of install/setup version
            if (!installOnlineSettings.SkipBackup)
            {
                // The backup is keyed on the installed version string. A failure stops the install
                // before any wyUpdate file is fetched.
                if (!gatherLogsAdapter.BackupCurrentVersion(versionSettings.Version))
                {
                    //error occurred backing up current install
                    Error = gatherLogsAdapter.Error;
                    installResult.Result = false;
                    installResult.FailureReason = Error;
                    return installResult;
                }
            }
            else
            {
                state.Message = $"Skipping current software backup";
                InstallOnlineEvent.TriggerEvent(state);
            }

            state.Message = $"Prepare update process";
            InstallOnlineEvent.TriggerEvent(state);

            //Sync wyUpdate - do this every time regardless of install/setup version
            string wyUpdateUrl = String.Format(installOnlineSettings.wyUpdateUrl, updateType);

            //Only sync wyupdate client.wyc - we do not want to overwrite wyupdate.exe since it may be in use
            string clientFileName = installOnlineSettings.ClientWyc;
            // Both wyUpdate files are kept in the SMI home directory, and the executable is
            // launched from there.
            string clientFile = Path.Combine(EnvironmentConstants.SmiHomeDirectory, installOnlineSettings.ClientWyc);
            string wyUpdateExeLocal = Path.Combine(EnvironmentConstants.SmiHomeDirectory, installOnlineSettings.WyUpdateExe);

            state.ShowMessageToUser = false;
            state.Message = $"wyUpdateUrl: {wyUpdateUrl}";
            InstallOnlineEvent.TriggerEvent(state);

            //Ensure TLS 1.2 defaults are set for .NET Framework client under HKLM registry settings
            registryAdapter.SetRegistryValue(RegistryHive.LocalMachine, @"SOFTWARE\Microsoft\.NETFramework\v4.0.30319", @"SchUseStrongCrypto", 1, RegistryView.Registry64);
            registryAdapter.SetRegistryValue(RegistryHive.LocalMachine, @"SOFTWARE\Microsoft\.NETFramework\v4.0.30319", @"SchUseStrongCrypto", 1, RegistryView.Registry32);

            clientFileName = installOnlineSettings.ClientWyc;
            string wyUpdateFilesUrl = $@"{wyUpdateUrl}/{versionSettings.Version}/{clientFileName}";

            state.ShowMessageToUser = false;
            state.Message = $"clientWycFilesUrl: {wyUpdateFilesUrl}";
            InstallOnlineEvent.TriggerEvent(state);

            if (!installOnlineSettings.SkipSyncUpdateFiles)
            {
                //Force downgrade by specifying version 0.0.0.0
                if (System.Version.Parse(nextVersion) <= System.Version.Parse(versionSettings.Version) && Force)
                {
                    wyUpdateFilesUrl = wyUpdateUrl + "/0.0.0.0/" + clientFileName;
                    if (File.Exists(clientFile))
                    {
                        // Deleting the local copy lets the download below replace it, since an
                        // existing client file is never overwritten.
                        File.Delete(clientFile);
                    }
                }

                //Do not overwrite existing client.wyc.  It may be in use by wyupdate.exe
                if (!File.Exists(clientFile))
                {
                    bool? downloadSuccess = await downloadAdapter.DownloadFile(wyUpdateFilesUrl, clientFile, installOnlineSettings.HttpTimeoutSeconds);
                    if (downloadSuccess is false)
                    {
                        Error = downloadAdapter.Error;
                        installResult.Result = false;
                        installResult.FailureReason = Error;
                        return installResult;
                    }
                }
            }

            //Only sync wyupdate.exe if it doesn't already exist
            clientFileName = installOnlineSettings.WyUpdateExe;
            wyUpdateFilesUrl = $@"{wyUpdateUrl}/{versionSettings.Version}/{clientFileName}";

            state.ShowMessageToUser = false;
            state.Message = $"wyUpdateFilesUrl: {wyUpdateFilesUrl}";
            InstallOnlineEvent.TriggerEvent(state);

            if (!installOnlineSettings.SkipSyncUpdateFiles)
            {
                // An existing executable is kept as is, so a different wyupdate.exe on the server
                // is only fetched after the local one is removed.
                if (!File.Exists(wyUpdateExeLocal))
                {
                    bool? downloadSuccess = await downloadAdapter.DownloadFile(wyUpdateFilesUrl, wyUpdateExeLocal, installOnlineSettings.HttpTimeoutSeconds);
                    if (downloadSuccess is false)
                    {
                        Error = downloadAdapter.Error;
                        installResult.Result = false;
                        installResult.FailureReason = Error;
                        return installResult;
                    }
                }
            }

            // Placeholders 0 and 4 receive the server URL, 1 and 5 the update type, 2 the next
            // version and 3 the server file name. A format string that uses fewer placeholders
            // ignores the rest.
            string wyUpdateArgs = String.Format(installOnlineSettings.wyUpdateArgs, serverUrl, updateType, nextVersion, installOnlineSettings.WyServerWys, serverUrl, updateType);

            state.ShowMessageToUser = false;
            state.Message = $"Start Process: {wyUpdateExeLocal} {wyUpdateArgs}";
            InstallOnlineEvent.TriggerEvent(state);

            if (!installOnlineSettings.SkipWyUpdate)
            {
                // Either the setting or the caller's Quiet flag is enough to append
                // "/fromservice".
                if (installOnlineSettings.SkipFinishPrompt || Quiet)
                {
                    wyUpdateArgs += " /fromservice";
                }

                // The process manager runs wyUpdate and is awaited, with UpdateTimeoutSeconds
                // passed as its timeout.
                ProcessResult processResult = await processMgr.ExecuteShellCommand(wyUpdateExeLocal, wyUpdateArgs, installOnlineSettings.UpdateTimeoutSeconds);

                state.ShowMessageToUser = true;
                state.Message = "Start update process";
                InstallOnlineEvent.TriggerEvent(state);

                // ExitCode is read through .Value, so a result without an exit code throws and is
                // reported through the catch. Success and UpdateFound count as success, Error,
                // Cancelled and ExitImmediately fail with Error set, and any other code is treated
                // as success.
                switch (processResult.ExitCode.Value)
                {
                    case ((int)wyUpdateExitCodes.Success):
                        installResult.Result = true;
                        state.LogEventType = LogEventType.Success;
                        state.Message = "Successful update process";
                        break;
                    case ((int)wyUpdateExitCodes.Error):
                        Error = $"Failed update process (ExitCode={processResult.ExitCode}) {processResult.Output}";
                        installResult.Result = false;
                        installResult.FailureReason = Error;
                        break;
                    case ((int)wyUpdateExitCodes.UpdateFound):
                        installResult.Result = true;
                        state.LogEventType = LogEventType.Success;
                        state.Message = $"Update found (ExitCode={processResult.ExitCode})";
                        break;
                    case ((int)wyUpdateExitCodes.Cancelled):
                        Error = $"Cancelled update process (ExitCode={processResult.ExitCode})";
                        installResult.Result = false;
                        installResult.FailureReason = Error;
                        break;
                    case ((int)wyUpdateExitCodes.ExitImmediately):
                        Error = $"Exited update process (ExitCode={processResult.ExitCode}) {processResult.Output}";
                        installResult.Result = false;
                        installResult.FailureReason = Error;
                        break;
                    default:
                        installResult.Result = true;
                        break;
                }
            }
            else
            {
                // Skipping wyUpdate still reports a successful install.
                installResult.Result = true;
                state.LogEventType = LogEventType.Information;
                state.Message = $"Skipped update process";
            }

            return installResult;
        }
        catch (Exception ex)
        {
            Error = $"An error occurred installing update. {ex.Message}";
            installResult.Result = false;
            installResult.FailureReason = Error;
            return installResult;
        }
    }

    public async Task<Dictionary<string, MicrosoftUpdate>?> GetMicrosoftUpdates()
    {
        return await SyncMicrosoftUpdates();
    }

    /// <summary>
    /// Handles each manifest entry in turn: entries already installed are skipped, and the rest are
    /// downloaded, then installed. A failed download is logged and the loop moves on. Result is set
    /// to false only when the manifest cannot be obtained or an exception escapes, so individual
    /// update failures leave it unchanged.
    /// </summary>
    public async Task<InstallResult> InstallMicrosoftUpdates()
    {
        DoWorkState state = new() { LogEventType = LogEventType.Information };
        InstallResult installResult = new();

        Dictionary<string, MicrosoftUpdate>? microsoftUpdates = await SyncMicrosoftUpdates();
        if (microsoftUpdates is null)
        {
            installResult.Result = false;
            installResult.FailureReason = Error;
            return installResult;
        }

        try
        {
            //Check if microsoft updates are already installed
            foreach (MicrosoftUpdate update in microsoftUpdates.Values)
            {
                state.LogEventType = LogEventType.Success;
                state.Message = $"{update.Name} {update.Version}: Checking if update required";
                InstallOnlineEvent.TriggerEvent(state);

                // The check result is stored on the update object itself, so callers holding the
                // dictionary can see which entries were already present.
                update.AlreadyInstalled = await MicrosoftUpdateExists(update);
                if (update.AlreadyInstalled is true)
                {
                    state.LogEventType = LogEventType.Information;
                    state.Message = $"{update.Name} {update.Version}: Already installed";
                    InstallOnlineEvent.TriggerEvent(state);
                    continue;
                }

                //Update is not installed - download and install it
                bool updateDownloaded = await MicrosoftUpdateDownload(update);
                if (updateDownloaded is false)
                {
                    state.LogEventType = LogEventType.Error;
                    state.Message = Error;
                    InstallOnlineEvent.TriggerEvent(state);
                    continue;
                }

                ProcessResult? processResult = await MicrosoftUpdateInstall(update);
                // MicrosoftUpdateInstall has already raised its own outcome message, so on exit
                // code 0 a second "Installed" message follows; non-zero codes add nothing here.
                if (processResult.ExitCode is 0)
                {
                    state.LogEventType = LogEventType.Information;
                    state.Message = $"{update.Name} {update.Version}: Installed";
                    InstallOnlineEvent.TriggerEvent(state);
                }
            }

            return installResult;
        }
        catch (Exception ex)
        {
            Error = $"An error occurred installing microsoft update. {ex.Message}";
            installResult.Result = false;
            installResult.FailureReason = Error;
            return installResult;
        }
    }

    /// <summary>
    /// Checks presence by running a command and searching its output case-insensitively. For OS
    /// updates it looks for RuntimeName in the "wmic qfe" hotfix list; for runtime updates it looks
    /// for RuntimeName, a space and Version in "dotnet --list-runtimes". Other types report false.
    /// An exception returns false with Error set, so the caller goes on to download and install.
    /// </summary>
    public async Task<bool> MicrosoftUpdateExists(MicrosoftUpdate update)
    {
        ProcessResult processResult = new() { ExitCode = 0 };

        try
        {
            update.AlreadyInstalled = false;

            switch (update.Type)
            {
                case (MicrosoftUpdateType.OsUpdate):
                    processResult = await processMgr.ExecuteShellCommand("wmic", "qfe get HotFixID", installOnlineSettings.UpdateTimeoutSeconds);
                    update.AlreadyInstalled = processResult.Output.Contains(update.RuntimeName ?? "", StringComparison.OrdinalIgnoreCase);
                    break;

                case (MicrosoftUpdateType.RuntimeUpdate):
                    processResult = await processMgr.ExecuteShellCommand("dotnet", "--list-runtimes", installOnlineSettings.UpdateTimeoutSeconds);
                    update.AlreadyInstalled = processResult.Output.Contains($"{update.RuntimeName} {update.Version}", StringComparison.OrdinalIgnoreCase);
                    break;
            }

            return update.AlreadyInstalled;
        }
        catch (Exception ex)
        {
            Error = $"An error occurred checking if update {update.Name} {update.Version} exists. {ex.Message}";
            return false;
        }
    }

    /// <summary>
    /// Downloads the package into the SMI home directory under the file name taken from its URL.
    /// When CheckSumEnforce is set, it hashes the file with the named algorithm and compares the
    /// result with the expected value. Returns false with Error set on any download, hashing or
    /// mismatch failure.
    /// </summary>
    public async Task<bool> MicrosoftUpdateDownload(MicrosoftUpdate update)
    {
        DoWorkState state = new() { LogEventType = LogEventType.Information };

        try
        {
            state.Message = $"{update.Name} {update.Version}: Downloading update";
            InstallOnlineEvent.TriggerEvent(state);

            // MicrosoftUpdateInstall rebuilds this same path from the URL, so both must derive it
            // in the same way.
            string updateLocal = Path.Combine(EnvironmentConstants.SmiHomeDirectory, Path.GetFileName(update.Url));

            bool? downloadSuccess = await downloadAdapter.DownloadFile(update.Url, updateLocal, installOnlineSettings.HttpTimeoutSeconds);
            if (downloadSuccess is false)
            {
                Error = $"An error occurred downloading update {update.Name} {update.Version}. {downloadAdapter.Error}";
                return false;
            }

            if (update.CheckSumEnforce)
            {
                state.Message = $"{update.Name} {update.Version}: Validating update";
                InstallOnlineEvent.TriggerEvent(state);

                //Validate update file checksum
                string checkSum = downloadAdapter.ComputeChecksum(updateLocal, update.CheckSumAlgorithm);
                // An empty checksum is the download adapter's failure signal, and its Error is
                // appended to the message.
                if (String.IsNullOrEmpty(checkSum))
                {
                    Error = $"An error occurred validating the downloaded update {update.Name} {update.Version}. {downloadAdapter.Error}";
                    return false;
                }

                // The comparison ignores case, so "AB12" and "ab12" match whatever hex casing the
                // manifest uses.
                if (checkSum.Equals(update.CheckSum, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }

                Error = $"Failed validating the downloaded update {update.Name} {update.Version}";
                return false;
            }

            state.Message = $"{update.Name} {update.Version}: No validation needed";
            InstallOnlineEvent.TriggerEvent(state);

            return true;
        }
        catch (Exception ex)
        {
            Error = $"An error occurred downloading update {update.Name} {update.Version}. {ex.Message}";
            return false;
        }
    }

    /// <summary>
    /// Runs the installer silently without a restart: OS updates through wusa.exe with the quoted
    /// package path, runtime updates by launching the downloaded file itself. It raises one outcome
    /// event and returns the process result, reporting exit code 1602 from a runtime installer as a
    /// user cancel. On exception it returns ExitCode -1 with Error as the output.
    /// </summary>
    public async Task<ProcessResult> MicrosoftUpdateInstall(MicrosoftUpdate update)
    {
        DoWorkState state = new() { LogEventType = LogEventType.Information };
        ProcessResult processResult = new();

        try
        {
            state.Message = $"{update.Name} {update.Version}: Installing update";
            InstallOnlineEvent.TriggerEvent(state);

            string updateLocal = Path.Combine(EnvironmentConstants.SmiHomeDirectory, Path.GetFileName(update.Url));

            switch (update.Type)
            {
                case (MicrosoftUpdateType.OsUpdate):
                    // The package path is quoted so that a home directory containing spaces stays
                    // a single argument.
                    processResult = await processMgr.ExecuteShellCommand("wusa.exe", $"\"{updateLocal}\" /quiet /norestart", installOnlineSettings.UpdateTimeoutSeconds);
                    if (processResult.ExitCode != 0)
                    {
                        state.LogEventType = LogEventType.Error;
                        state.Message = $"{update.Name} {update.Version}: Install failed => {processResult.Output}";
                    }
                    else
                    {
                        state.LogEventType = LogEventType.Success;
                        state.Message = $"{update.Name} {update.Version}: Install success";
                    }

                    break;

                case (MicrosoftUpdateType.RuntimeUpdate):
                    processResult = await processMgr.ExecuteShellCommand(updateLocal, "/install /quiet /norestart", installOnlineSettings.UpdateTimeoutSeconds);
                    if (processResult.ExitCode != 0)
                    {
                        state.LogEventType = LogEventType.Error;
                        if (processResult.ExitCode is 1602)
                        {
                            state.Message = $"{update.Name} {update.Version}: User cancelled install";
                        }
                        else
                        {
                            state.Message = $"{update.Name} {update.Version}: Install failed => {processResult.Output}";
                        }
                    }
                    else
                    {
                        state.LogEventType = LogEventType.Success;
                        state.Message = $"{update.Name} {update.Version}: Install success";
                    }

                    break;
            }

            InstallOnlineEvent.TriggerEvent(state);
            return processResult;
        }
        catch (Exception ex)
        {
            Error = $"An error occurred installing update {update.Name} {update.Version}. {ex.Message}";
            processResult.Completed = false;
            processResult.ExitCode = -1;
            processResult.Output = Error;
            return processResult;
        }
    }

    /// <summary>
    /// Last failure message, overwritten by each failing step and read by callers after a null,
    /// false or failed result.
    /// </summary>
    public string Error { get; set; }
    public BaseEvent InstallOnlineEvent { get; set; }

    private readonly IMicrosoftUpdatesManagement microsoftUpdatesManagement;
    private readonly InstallOnlineSettings installOnlineSettings;
    private readonly ISetupGroupsManagement setupGroupsManagement;
    /// <summary>
    /// Supplies SmiHomeDirectory, the folder where wyUpdate files and downloaded Microsoft update
    /// packages are kept.
    /// </summary>
    private Constants EnvironmentConstants = new();
    private readonly IInstrumentSettingsManagement instrumentSettingsManagement;
    private readonly IVersionSettingsManagement versionSettingsManagement;
    private readonly IDownloadAdapter downloadAdapter;
    private readonly IGatherLogsAdapter gatherLogsAdapter;
    private readonly IProcessMgr processMgr;
    private readonly IRegistryAdapter registryAdapter;
}
