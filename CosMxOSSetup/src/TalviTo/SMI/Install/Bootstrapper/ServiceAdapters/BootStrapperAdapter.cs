/*
 * Runs the installer's pre-install checks and the update steps for the instrument PC, and reports
 * status as DoWorkState objects raised through BootstrapperEvent. The constructor unwraps the
 * option values, picks the configured services by key, and decides once whether this is a clean
 * install. PreInstallation runs configurable checks and returns the first failure as an
 * InstallResult. GetStepNames and ApplyUpdates read the same MicrosoftUpdates.json in the same
 * order, so the listed step names match the steps ApplyUpdates reports; ApplyUpdates then runs
 * each update through wusa.exe, runs a TLS script and may offer a restart.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;
using TalviTo.SMI.Common.ProcessManager.Models;
using TalviTo.SMI.Common.Environment;
using TalviTo.SMI.Common.Install;
using TalviTo.SMI.Common.ProcessManager;
using TalviTo.SMI.Common.ServiceAdapters.GatherLogs;
using TalviTo.SMI.Common.ServiceAdapters.Models;
using TalviTo.SMI.Common.ServiceAdapters.OnlineInstall;
using TalviTo.SMI.Common.Settings;
using TalviTo.SMI.Install.Bootstrapper.Configuration;
using TalviTo.SMI.Tools.Common.ServiceAdapters;
using TalviTo.SMI.Tools.Common.ServiceAdapters.BatchAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.ChromePathFinderAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration;
using TalviTo.SMI.Tools.Common.ServiceAdapters.DatabaseAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.DiskSpaceServiceAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Events;
using TalviTo.SMI.Tools.Common.ServiceAdapters.FirmwareUpdateAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.LocalConfigDependencyAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Models;
using TalviTo.SMI.Tools.Common.ServiceAdapters.StateServiceAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.TelemetryServiceAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.WindowsServiceAdapter;
using TalviTo.SMI.Tools.Common.ServiceClients.AppState;

namespace TalviTo.SMI.Install.Bootstrapper.ServiceAdapters
{
    /// <summary>
    /// Install-time adapter for the bootstrapper. Every user-visible message goes out through
    /// BootstrapperEvent, while internal details go to _logger; failures are returned as
    /// InstallResult values carrying a FailureReason rather than thrown, except in
    /// GetLatestVersion.
    /// </summary>
    public class BootStrapperAdapter : IBootStrapperAdapter
    {
        private Constants EnvironmentConstants = new Constants();

        private ILogger<BootStrapperAdapter> _logger;
        private readonly IStateServiceAdapter _stateServiceAdapter;
        private readonly IGatherLogsAdapter _gatherLogsAdapter;
        private readonly ISystemInformation _systemInformation;
        private readonly IChromePathFinderAdapter _chromePathFinderAdapter;
        private readonly ITelemetryServiceAdapter _telemetryServiceAdapter;
        private readonly IBatchAdapter _batchAdapter;
        private readonly ILocalConfigDependencyAdapter _localConfigAdapter;
        private readonly IWindowsServiceAdapter _windowsServiceAdapter;
        private readonly IDatabaseAdapter _databaseAdapter;
        private readonly IDiskSpaceServiceAdapter _diskSpaceAdapter;
        private readonly IAppStateEnumVersion _appStateEnumVersion;
        private readonly IProcessMgr _processMgr;
        private readonly IInstallOnlineAdapter _installOnlineAdapter;

        private readonly RootSettings rootSettings;
        private readonly GeneralSettings generalSettings;
        private readonly PreInstallSettings preInstallSettings;
        private readonly PostInstallSettings postInstallSettings;
        private readonly ConnectionSettings connectionSettings;
        private readonly LocalConfigDependencySettings localConfigDependencySettings;
        private readonly DiskSpaceSettings diskSpaceSettings;

        /// <summary>
        /// Service settings chosen by key in the constructor. PreInstallation uses the Identity,
        /// Application and Hardware entries.
        /// </summary>
        private SMIWindowsService _cgsService;
        private SMIWindowsService _idsService;
        private SMIWindowsService _adsService;
        private SMIWindowsService _hdsService;
        private SMIWindowsService _sysService;
        private SMIWindowsService _telService;
        private SMIWindowsService _postgresService;
        private SMIServicesSettings _servicesSettings;

        /// <summary>
        /// Set once in the constructor. When true, PreInstallation skips the service, idle and
        /// batch checks.
        /// </summary>
        private bool _isCleanInstall;

        public BootStrapperAdapter(ILogger<BootStrapperAdapter> logger, IStateServiceAdapter stateServiceAdapter,
            IGatherLogsAdapter gatherLogsAdapter, ISystemInformation systemInformation,
            IChromePathFinderAdapter chromePathFinderAdapter, ITelemetryServiceAdapter telemetryServiceAdapter,
            IBatchAdapter batchAdapter, ILocalConfigDependencyAdapter localConfigAdapter,
            IWindowsServiceAdapter windowsServiceAdapter, IDatabaseAdapter databaseAdapter,
            IDiskSpaceServiceAdapter diskSpaceAdapter, IFirmwareUpdateAdapter firmwareUpdateAdapter,
            IAppStateEnumVersion appStateEnumVersion, IProcessMgr processMgr,
            IOptions<RootSettings> rootSettings, IOptions<GeneralSettings> generalSettings,
            IOptions<PreInstallSettings> preInstallSettings, IOptions<PostInstallSettings> postInstallSettings,
            IOptions<SMIServicesSettings> smiServiceSettings, IOptions<ConnectionSettings> connectionSettings,
            IOptions<LocalConfigDependencySettings> localConfigDependencySettings,
            IOptions<DiskSpaceSettings> diskSpaceSettings, IInstallOnlineAdapter installOnlineAdapter)
        {
            _logger = logger;

            _stateServiceAdapter = stateServiceAdapter;
            _gatherLogsAdapter = gatherLogsAdapter;
            _systemInformation = systemInformation;
            _chromePathFinderAdapter = chromePathFinderAdapter;
            _telemetryServiceAdapter = telemetryServiceAdapter;
            _batchAdapter = batchAdapter;
            _localConfigAdapter = localConfigAdapter;
            _windowsServiceAdapter = windowsServiceAdapter;
            _databaseAdapter = databaseAdapter;
            _diskSpaceAdapter = diskSpaceAdapter;
            _appStateEnumVersion = appStateEnumVersion;
            _processMgr = processMgr;
            _installOnlineAdapter = installOnlineAdapter;

            this.rootSettings = rootSettings.Value;
            this.generalSettings = generalSettings.Value;
            this.preInstallSettings = preInstallSettings.Value;
            this.postInstallSettings = postInstallSettings.Value;
            this.connectionSettings = connectionSettings.Value;
            this.localConfigDependencySettings = localConfigDependencySettings.Value;
            this.diskSpaceSettings = diskSpaceSettings.Value;
            _servicesSettings = smiServiceSettings.Value;

            // Keys match exactly and are case-sensitive. If no entry has the key, FirstOrDefault
            // yields a default pair and the field gets that pair's default Value instead of
            // throwing.
            _cgsService = smiServiceSettings.Value.Services.FirstOrDefault(s => s.Key == "CGS").Value;
            _idsService = smiServiceSettings.Value.Services.FirstOrDefault(s => s.Key == "Identity").Value;
            _adsService = smiServiceSettings.Value.Services.FirstOrDefault(s => s.Key == "Application").Value;
            _hdsService = smiServiceSettings.Value.Services.FirstOrDefault(s => s.Key == "Hardware").Value;
            _telService = smiServiceSettings.Value.Services.FirstOrDefault(s => s.Key == "Telemetry").Value;
            _sysService = smiServiceSettings.Value.Services.FirstOrDefault(s => s.Key == "System").Value;
            _postgresService = smiServiceSettings.Value.Services.FirstOrDefault(s => s.Key == "Postgres").Value;

            // Created here so TriggerEvent and LogEvent work straight after construction; the
            // setter lets a caller swap it for a shared instance.
            BootstrapperEvent = new BootstrapperEvent();

            _isCleanInstall = _systemInformation.GetCosMxVersion(null).CompareTo("0.0.0.0") == 0;
        }

        public string Error { get; set; }
        public BootstrapperEvent BootstrapperEvent { get; set; }

        /// <summary>
        /// Sends a plain message with a level and no step name or progress state. This differs from
        /// the per-step events that ApplyUpdates raises.
        /// </summary>
        public void TriggerEvent(string msg, LogEventType logEventType)
        {
            var doWorkState = new DoWorkState
            {
                LogEventType = logEventType,
                Message = msg
            };
            BootstrapperEvent.TriggerEvent(doWorkState);
        }

        /// <summary>
        /// The next version and its setup version for this instrument's serial number, looked up in
        /// the update server's setupgroups.json. A failed lookup throws with the reason.
        /// </summary>
        public async Task<SoftwareVersion> GetLatestVersion(string updateType = "")
        {
            // The setup version is asked for only when a next version was found. A null at either
            // stage ends in the throw below, carrying the online adapter's Error text.
            string? version = await _installOnlineAdapter.GetNextVersion();
            string? setupVersion = version == null ? null : await _installOnlineAdapter.GetSetupVersion();
            if (setupVersion == null)
            {
                throw new Exception(_installOnlineAdapter.Error);
            }
            // setupVersion is non-null only when version was non-null, so the null-forgiving
            // operator cannot hide a null here.
            return new SoftwareVersion { Version = version!, SetupVersion = setupVersion };
        }

        public async Task<InstallResult> PreInstallation(string serialNumber)
        {
            TriggerEvent("Performing pre installation steps", LogEventType.Info);
            // Returned only when an exception is caught. Every normal path returns its own new
            // result.
            var installResult = new InstallResult { Result = true };
            try
            {
                // The check fails when the install drive is below the AlertLowDiskSpacePercent
                // threshold. It returns at once, before any service is examined.
                if (this.preInstallSettings.CheckDiskSpace)
                {
                    TriggerEvent("Checking for sufficient disk space", LogEventType.Debug);
                    if (_diskSpaceAdapter.IsDiskSpaceLow(this.preInstallSettings.InstallDrive, this.diskSpaceSettings.AlertLowDiskSpacePercent))
                    {
                        var message = $"{this.preInstallSettings.InstallDrive} drive does not have sufficient space for upgrade. Please clear up space and try again.";

                        return new InstallResult { Result = false, FailureReason = message };
                    }
                }
                else
                {
                    TriggerEvent("Skipping disk space check", LogEventType.Debug);
                }

                // Checks run in a fixed order: Identity health, then Application health and
                // idleness, then Hardware health and idleness when EnsureHardwareServiceRunning is
                // set. The first failure raises an error event and returns that adapter's Error as
                // the reason.
                if (this.preInstallSettings.EnsureServicesRunning && !_isCleanInstall)
                {
                    var currentService = _idsService;

                    if (!await _windowsServiceAdapter.EnsureServiceHealth(currentService))
                    {
                        TriggerEvent(_windowsServiceAdapter.Error, LogEventType.Error);
                        return new InstallResult { Result = false, FailureReason = _windowsServiceAdapter.Error };
                    }

                    currentService = _adsService;
                    if (!await _windowsServiceAdapter.EnsureServiceHealth(currentService))
                    {
                        TriggerEvent(_windowsServiceAdapter.Error, LogEventType.Error);
                        return new InstallResult { Result = false, FailureReason = _windowsServiceAdapter.Error };
                    }

                    // currentService still refers to the Application service at this point, so
                    // idleness is checked for that service.
                    if (!await _stateServiceAdapter.EnsureServiceIdle(currentService))
                    {
                        TriggerEvent(_stateServiceAdapter.Error, LogEventType.Error);
                        return new InstallResult { Result = false, FailureReason = _stateServiceAdapter.Error };
                    }

                    // Hardware checks need both EnsureServicesRunning and this flag. They are also
                    // skipped on a clean install.
                    if (this.preInstallSettings.EnsureHardwareServiceRunning)
                    {
                        currentService = _hdsService;
                        if (!await _windowsServiceAdapter.EnsureServiceHealth(currentService))
                        {
                            TriggerEvent(_windowsServiceAdapter.Error, LogEventType.Error);
                            return new InstallResult { Result = false, FailureReason = _windowsServiceAdapter.Error };
                        }

                        if (!await _stateServiceAdapter.EnsureServiceIdle(currentService))
                        {
                            TriggerEvent(_stateServiceAdapter.Error, LogEventType.Error);
                            return new InstallResult { Result = false, FailureReason = _stateServiceAdapter.Error };
                        }
                    }
                }
                else
                {
                    TriggerEvent("Skipping ensure services are running check", LogEventType.Debug);
                }

                if (this.preInstallSettings.CheckIdleState && !_isCleanInstall)
                {
                    // The CheckHardwareIdleState flag is passed through, which lets the state
                    // adapter include hardware in the idle test.
                    if (!await _stateServiceAdapter.IsCosMxIdle(this.preInstallSettings.CheckHardwareIdleState))
                    {
                        TriggerEvent(_stateServiceAdapter.Error, LogEventType.Error);
                        return new InstallResult { Result = false, FailureReason = _stateServiceAdapter.Error };
                    }
                }
                else
                {
                    TriggerEvent("Skipping instrument idle check", LogEventType.Debug);
                }

                // This check has no else branch, so no skip message is raised, and a failure
                // returns the batch adapter's Error without raising an error event.
                if (this.preInstallSettings.BatchCompleteness && !_isCleanInstall)
                {
                    if (!await _batchAdapter.AreBatchesComplete())
                    {
                        return new InstallResult { Result = false, FailureReason = _batchAdapter.Error };
                    }

                }

                return new InstallResult { Result = true, FailureReason = "" };

            }
            catch (Exception ex)
            {
                installResult.Result = false;
                installResult.FailureReason = ex.Message;
                _logger.LogError(ex, "Exception PreInstallation");
            }

            return installResult;
        }

        /// <summary>
        /// Raises the start message and returns success. The catch turns any exception into a
        /// failed result with its message.
        /// </summary>
        public async Task<InstallResult> PostInstallation(string serialNumber, bool enableTelemetry)
        {
            TriggerEvent("Performing post installation steps", LogEventType.Info);

            var installResult = new InstallResult { Result = true };
            try
            {

                return new InstallResult { Result = true, FailureReason = "" };
            }
            catch (Exception ex)
            {
                installResult.Result = false;
                installResult.FailureReason = ex.Message;
                _logger.LogError(ex, "Exception PostInstallation");
            }

            return installResult;
        }

        public Task<InstallResult> StopCosMx()
        {
            return null;
        }

        public Task<InstallResult> StartCosMx()
        {
            return null;
        }

        private void LogOutput(string data, OutputType outputType)
        {
            if (outputType == OutputType.OUTPUT)
            {
                var prefix = "##[group]";
                if (data.StartsWith(prefix))
                {
                    var msg = data.Substring(prefix.Length);
                    TriggerEvent(msg, LogEventType.Debug);
                    return;
                }



                _logger.LogInformation(data);
                return;
            }

            if (outputType == OutputType.ERROR)
            {
                TriggerEvent($"[Error] {data}", LogEventType.Error);
                return;
            }
        }

        /// <summary>
        /// Looks for MicrosoftUpdates.json next to the executing assembly first, then in
        /// C:\CosMxOSSetup. If neither folder has the file, it logs the error and returns an empty
        /// array, so the caller gets no steps.
        /// </summary>
        public string[] GetStepNames()
        {
            var path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            var filePath = Path.Combine(path, "MicrosoftUpdates.json");
            if (!File.Exists(filePath))
            {
                path = @"C:\CosMxOSSetup";
                filePath = Path.Combine(path, "MicrosoftUpdates.json");

                if (!File.Exists(filePath))
                {
                    _logger.LogError($"MicrosoftUpdates.json file not found in {filePath}");
                    return Array.Empty<string>();
                }
            }

            // MicrosoftUpdatesManagement is given the folder, not the file path.
            var management = new MicrosoftUpdatesManagement(path);
            var updates = management.Read();
            return GetStepNameStrings(updates);
        }

        /// <summary>
        /// Names come out in the enumeration order of updates.Updates. ApplyUpdates walks the
        /// entries by index in that same order, so its step events line up with this list.
        /// Duplicate names are kept.
        /// </summary>
        public string[] GetStepNameStrings(MicrosoftUpdates updates)
        {
            var stepNames = new List<string>();
            foreach (KeyValuePair<string, MicrosoftUpdate> keyValuePair in updates.Updates)
            {
                stepNames.Add(keyValuePair.Value.Name);
            }
            return stepNames.ToArray();
        }

        /// <summary>
        /// The whole body runs on a thread-pool thread. The blocking Wait calls and the restart
        /// prompt below therefore happen off the caller's thread.
        /// </summary>
        public Task<InstallResult> ApplyUpdates(string version, string updateType = "", string localPackageFile = "")
        {
            return Task.Run(async () =>
            {
                TriggerEvent("Applying updates", LogEventType.Info);
                var installResult = new InstallResult();
                installResult.Result = true;

                // Set by exit code 3010 or by a successful TLS script. It is read only after the
                // try/catch, so a restart can still be offered after an exception.
                var restartRequired = false;

                try
                {
                    var path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    var filePath = Path.Combine(path, "MicrosoftUpdates.json");
                    if (!File.Exists(filePath))
                    {
                        path = @"C:\CosMxOSSetup";
                        filePath = Path.Combine(path, "MicrosoftUpdates.json");

                        if (!File.Exists(filePath))
                        {
                            // Unlike GetStepNames, this logs the fallback folder and returns a
                            // failed result instead of an empty outcome.
                            _logger.LogError($"MicrosoftUpdates.json file not found in {path}");
                            installResult.Result = false;
                            installResult.FailureReason = "MicrosoftUpdates.json file not found";
                            return installResult;
                        }
                    }

                    var management = new MicrosoftUpdatesManagement(path);
                    var updates = management.Read();

                    KeyValuePair<string, MicrosoftUpdate> keyValuePair;

                    for (int i = 0; i < updates.Updates.Count; i++)
                    {
                        // Takes the i-th entry in enumeration order, the same order
                        // GetStepNameStrings uses for the step list.
                        keyValuePair = updates.Updates.ElementAt<KeyValuePair<string, MicrosoftUpdate>>(i);

                        // The same DoWorkState object is raised twice: here as Started, and again
                        // after the exit code is judged, as Completed or Error.
                        var doWorkState = new DoWorkState
                        {
                            StepName = keyValuePair.Value.Name,
                            ProgressType = ProgressType.PowerShell,
                            ProgressState = ProgressState.Started,
                            LogEventType = LogEventType.Debug
                        };

                        BootstrapperEvent.TriggerEvent(doWorkState);

                        var fileName = Path.GetFileName(keyValuePair.Value.Url);
                        // The installer is taken from the folder where the JSON was found. Only
                        // the file name is taken from the update's Url.
                        var exePath = Path.Combine(path, fileName);

                        // Each update is judged by its own exit code; an earlier failure still
                        // fails the whole step.
                        var earlierFailure = installResult.Result ? null : installResult.FailureReason;
                        installResult.Result = true;
                        installResult.FailureReason = "";

                        Task<ProcessResult> waitTask;

                        // Fake mode runs a trivial cmd.exe process and then overwrites its exit
                        // code with FakeInstallResult. This lets any branch of the switch below be
                        // exercised without installing anything.
                        if (generalSettings.UseFakeInstall)
                        {
                            waitTask = _processMgr.ExecuteShellCommand("cmd.exe", "cmd.exe /c exit \b 0", -1);
                            waitTask.Wait();
                            waitTask.Result.ExitCode = generalSettings.FakeInstallResult;
                        }
                        else
                        {
                            // The installer path is quoted so folders with spaces work. /norestart
                            // leaves any restart to the prompt after all updates and the TLS
                            // script have run.
                            waitTask = _processMgr.ExecuteShellCommand("wusa.exe", "\"" + exePath + "\" /quiet /norestart", -1);
                            waitTask.Wait();
                        }

                        var waitResult = waitTask.Result.ExitCode;
                        // A null exit code is treated like an unlisted one: a failure with an
                        // "Unknown error" reason.
                        if (waitResult != null)
                        {
                            // Only 0, 3010 and 2359302 count as success. 3010 also sets
                            // restartRequired, and 2359302 also raises a warning. Every other
                            // listed code fails with its own reason, and an unlisted code puts the
                            // raw value in the reason, for example exit 42 gives "Unknown error
                            // installing update (42)".
                            switch (waitResult)
                            {
                                case 0:
                                    break;
                                case 1:
                                    installResult.Result = false;
                                    installResult.FailureReason = "Error installing update";
                                    break;
                                case 2:
                                    installResult.Result = false;
                                    installResult.FailureReason = "Update file not found";
                                    break;
                                case 5:
                                    installResult.Result = false;
                                    installResult.FailureReason = "Access denied. Run as administrator.";
                                    break;
                                case 87:
                                    installResult.Result = false;
                                    installResult.FailureReason = $"Invalid parameter passed to wusa.exe.";
                                    break;
                                case 3010:
                                    installResult.Result = true;
                                    installResult.FailureReason = $"Update installed successfully. Restart required.";
                                    restartRequired = true;
                                    break;
                                case 9009:
                                    installResult.Result = false;
                                    installResult.FailureReason = $"Command not found (wusa.exe).";
                                    break;
                                case 2359302:
                                    installResult.Result = true;
                                    installResult.FailureReason = $"Update is already installed. Skipping.";
                                    TriggerEvent(installResult.FailureReason, LogEventType.Warn);
                                    break;
                                case -2145124329:
                                    installResult.Result = false;
                                    installResult.FailureReason = $"Update is not applicable to this system.";
                                    break;
                                default:
                                    installResult.Result = false;
                                    installResult.FailureReason = $"Unknown error installing update ({waitTask.Result.ExitCode})";
                                    break;
                            }
                        }
                        else
                        {
                            installResult.Result = false;
                            installResult.FailureReason = $"Unknown error installing update ({waitTask.Result.ExitCode})";
                        }

                        // Message carries the outcome text even on success, such as the
                        // restart-required note. FailureReason is filled only on failure.
                        doWorkState.ProgressState = installResult.Result ? ProgressState.Completed : ProgressState.Error;
                        doWorkState.LogEventType = installResult.Result ? LogEventType.Debug : LogEventType.Error;
                        doWorkState.Message = installResult.FailureReason;
                        doWorkState.FailureReason = installResult.Result ? "" : installResult.FailureReason;
                        BootstrapperEvent.TriggerEvent(doWorkState);

                        // Only the earliest failure's reason survives. Example: update one exits 2
                        // ("Update file not found") and update two exits 5. Step two still reports
                        // "Access denied" on its own event, but the overall result is put back to
                        // "Update file not found".
                        if (earlierFailure != null)
                        {
                            installResult.Result = false;
                            installResult.FailureReason = earlierFailure;
                        }
                    }

                    // The TLS script runs once, after all updates, whether or not any update
                    // failed. Its output lines go to LogPowerShellOutput.
                    TriggerEvent("Configuring TLS protocols.", LogEventType.Debug);

                    var result = await _processMgr.ExecutePowerShellScript(generalSettings.TLSConfigScriptPath, generalSettings.TLSConfigScriptArgs, generalSettings.TLSConfigTimeout, LogPowerShellOutput);
                    // Success here also sets restartRequired. A failure only raises error events
                    // and leaves installResult unchanged.
                    if (result.ExitCode == 0)
                    {
                        TriggerEvent("TLS protocol configuration successful.", LogEventType.Debug);
                        restartRequired = true;
                    }
                    else
                    {
                        TriggerEvent("TLS protocol configuration failed.", LogEventType.Error);
                        TriggerEvent(result.Output, LogEventType.Error);
                    }
                }
                catch (Exception ex)
                {
                    installResult.Result = false;
                    installResult.FailureReason = ex.Message;
                    _logger.LogError(ex, "Exception ApplyUpdates");
                }

                if (restartRequired)
                {
                    TriggerEvent("Restart required to complete update installation", LogEventType.Debug);
                    // The question is asked on the installer window's thread, in front of it (a
                    // second UI thread can hang the window under Mono).
                    var window = Application.OpenForms.Cast<Form>().FirstOrDefault();
                    Func<DialogResult> ask = () => MessageBox.Show(window, "Restart required to complete update installation. Do you want to restart now?", "Restart Required", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    // A quiet run is unattended: nobody is asked, and nothing restarts unasked.
                    if (rootSettings.Quiet)
                    {
                        TriggerEvent("Quiet mode: restart later to complete the update installation.", LogEventType.Warn);
                    }
                    else if ((window != null ? (DialogResult)window.Invoke(ask) : ask()) == DialogResult.Yes)
                    {
                        // Restarts at once with no delay. The result below may never reach the
                        // caller.
                        System.Diagnostics.Process.Start("shutdown", "/r /t 0");
                    }
                    else
                    {
                        TriggerEvent("User chose not to restart. Updates may not be applied until next restart.", LogEventType.Warn);
                    }
                }

                return installResult;
            });
        }

        /// <summary>
        /// Error-stream lines are raised at Error level and all others at Debug. Each message is
        /// prefixed with the script name, giving for example "setup.ps1: 3. Enabling protocols".
        /// </summary>
        private void LogPowerShellOutput(string data, string scriptName, OutputType outputType)
        {
            LogEventType logEventType = LogEventType.Debug;
            if (outputType == OutputType.ERROR)
            {
                logEventType = LogEventType.Error;
            }

            // Matches lines that start with digits, a period and whitespace. "3. Enabling" matches
            // and is shown bold; "3.5 done" and "Step 3." do not.
            var regex = new Regex("^\\d+\\.\\s");

            var eventLogFormat = new EventLogFormat
            {
                IsBold = false,
            };

            if (regex.IsMatch(data))
            {
                eventLogFormat.IsBold = true;
            }

            LogEvent(logEventType, $"{scriptName}: {data}", eventLogFormat);

        }

        /// <summary>
        /// A null message becomes empty. An exception's message is appended after ": ", so "Copy
        /// failed" with an exception message "Disk full" gives "Copy failed: Disk full". A null
        /// message with no exception gives "".
        /// </summary>
        public void LogEvent(LogEventType logEventType, string? message, EventLogFormat? eventLogFormat = null, Exception? ex = null)
        {
            string tempMessage = message ?? "";
            if (ex != null)
            {
                tempMessage = tempMessage + ": " + ex.Message;
            }

            var doWorkState = new DoWorkState
            {
                LogEventType = logEventType,
                Message = tempMessage
            };

            // A format is set only when one is passed; otherwise the DoWorkState keeps its own
            // default.
            if (eventLogFormat != null)
            {
                doWorkState.EventLogFormat = eventLogFormat;
            }

            BootstrapperEvent.TriggerEvent(doWorkState);
        }

        public Task<InstallResult> CloseBrowser()
        {
            return Task.Run(async () =>
            {
                _logger.LogInformation("BootStrapperAdapter CloseBrowser requested");

                var result = new InstallResult
                {
                    Result = true
                };

                // The result is whatever CloseChrome(false) returns.
                result.Result = await _chromePathFinderAdapter.CloseChrome(false);
                // The cache clear runs even when closing failed, and its outcome does not change
                // the returned result.
                if (this.preInstallSettings.ClearBrowserCache)
                {
                    await _chromePathFinderAdapter.ClearChromeCacheAndCookies();
                }
                return result;
            });
        }

        public Task<InstallResult> OpenBrowser()
        {
            return null;
        }
    }
}
