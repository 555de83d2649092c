/*
 * Updates the firmware on the fluidics and optics control boards, and reports every step through a
 * progress event and the logger. UpdateControlBoardFirmware drives the whole run. It checks for
 * real hardware, makes sure the firewall rule exists, and then calls UpdateSMIBoard for fluidics
 * followed by optics. Each UpdateSMIBoard call stops the system, telemetry and hardware services.
 * It then reads the current board versions with the board utility, compares them with the
 * configured targets, finds and checks an image by its MD5 checksum, and flashes the image through
 * ForceUpdateSMIBoard. The methods share the Error property, which holds the most recent failure
 * message.
 */
using System;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;
using TalviTo.SMI.Common.Environment;
using TalviTo.SMI.Common.ProcessManager;
using TalviTo.SMI.Common.ProcessManager.Models;
using TalviTo.SMI.Common.ServiceAdapters.Events;
using TalviTo.SMI.Common.ServiceAdapters.Models;
using TalviTo.SMI.Common.Settings;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Events;
using TalviTo.SMI.Tools.Common.ServiceAdapters.FirmwareUpdateAdapter.Models;
using TalviTo.SMI.Tools.Common.ServiceAdapters.WindowsServiceAdapter;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.FirmwareUpdateAdapter
{
    /// <summary>
    /// Most public methods wrap blocking work in Task.Run and wait on inner tasks synchronously, so
    /// callers should not expect these tasks to stay on the calling context.
    /// </summary>
    public class FirmwareUpdateAdapter: IFirmwareUpdateAdapter
    {
        private ILogger<FirmwareUpdateAdapter> _logger;
        /// <summary>
        /// Supplies the home-directory placeholder and its resolved value, which are used to turn
        /// configured paths into real ones.
        /// </summary>
        private Constants _constants;
        private IWindowsServiceAdapter _windowsServiceAdapter;
        private IProcessMgr _processMgr;
        private IInstrumentSettingsManagement _instrumentSettings;
        private FirmwareUpdateSettings _firmwareUpdatesettings;
        private SMIServicesSettings _smiServiceSettings;
        /// <summary>
        /// The three service descriptors are looked up once, in the constructor, and are reused for
        /// every status check and stop call.
        /// </summary>
        private SMIWindowsService _hdsService;
        private SMIWindowsService _sysService;
        private SMIWindowsService _telService;

        /// <summary>
        /// Reads both options objects once here, so later changes to the settings are not seen by
        /// this instance.
        /// </summary>
        public FirmwareUpdateAdapter(ILogger<FirmwareUpdateAdapter> logger, IWindowsServiceAdapter windowsServiceAdapter, IProcessMgr processMgr, 
                                        IInstrumentSettingsManagement instrumentSettings, IOptions<SMIServicesSettings> smiServiceSettings, IOptions<FirmwareUpdateSettings> firmwareUpdateSettings)
        {
            _logger = logger;
            _constants = new Constants();
            _windowsServiceAdapter = windowsServiceAdapter;
            _processMgr = processMgr;
            _instrumentSettings = instrumentSettings;
            _firmwareUpdatesettings = firmwareUpdateSettings.Value;
            _smiServiceSettings = smiServiceSettings.Value;
            // FirstOrDefault over the service map yields a default pair when the key is absent, so
            // a missing "Hardware", "Telemetry" or "System" entry leaves the matching field null.
            _hdsService = smiServiceSettings.Value.Services.FirstOrDefault(s => s.Key.Equals("Hardware")).Value;
            _telService = smiServiceSettings.Value.Services.FirstOrDefault(s => s.Key.Equals("Telemetry")).Value;
            _sysService = smiServiceSettings.Value.Services.FirstOrDefault(s => s.Key.Equals("System")).Value;
            FirmwareUpdateEvent = new FirmwareUpdateEvent();
        }

        /// <summary>
        /// Resolves the configured board utility path by swapping the home placeholder for the
        /// actual home directory; every board query and flash goes through this executable.
        /// </summary>
        string GetSMIBoarUtilCommand()
        {
            return _firmwareUpdatesettings.SMIBoardUpdateExePath.Replace(_constants.SMI_HOME_ENV, _constants.SmiHomeDirectory);
        }

        /// <summary>
        /// Returns the full path of the first image file found for the target version, or an empty
        /// string when the image directory is missing, no subdirectory matches, or the matching one
        /// holds no file with the configured extension.
        /// </summary>
        string GetSMIBoardFirmwareImagePath(string targetVersion)
        {
            string fullPath = "";

            DirectoryInfo imageParent = new DirectoryInfo(_firmwareUpdatesettings.SMIBoardFimrwareImageDirectory.Replace(_constants.SMI_HOME_ENV, _constants.SmiHomeDirectory));
            if(imageParent.Exists)
            {
                // The version test is a substring match on the directory name, so the first
                // directory in enumeration order that contains the version string wins.
                foreach (var subDir in imageParent.GetDirectories())
                {
                    // Find first path containing the version
                    if(subDir.Name.Contains(targetVersion))
                    {
                        // First that has the correct file extension, return full path
                        var file = subDir.EnumerateFiles().ToList().Where(i => i.Extension.Equals(_firmwareUpdatesettings.SMIBoardFirmwareImageExtension)).FirstOrDefault();
                        // FileInfo.Extension includes the leading dot and the comparison is
                        // case-sensitive, so the configured extension must be written the same
                        // way, for example ".bin" rather than "bin".
                        if(file != null)
                        {
                            fullPath = file.FullName;
                        }
                        // The search stops at the first matching directory even when it holds no
                        // usable file, so later directories are never tried and the result stays
                        // empty.
                        break;
                    }
                }

                return fullPath;
            }
            else
            {
                return fullPath;
            }
        }

        /// <summary>
        /// Parses in two stages for each board. The first regex finds that board's line in the
        /// utility output, and the second isolates the version text inside that match. A board
        /// whose line or version is not found keeps whatever value SMIBoardVersions starts with.
        /// </summary>
        private SMIBoardVersions ParseBoardVersions(string cmdOutput)
        {
            _logger.LogInformation("Parsing versions from command output...");
            SMIBoardVersions ret = new SMIBoardVersions();

            // Parse the version for the optics board, ex "8.10.3.2"
            var opticsMatch = Regex.Match(cmdOutput, _firmwareUpdatesettings.OpticsVersionLineSearchRegex);
            if(opticsMatch.Success)
            {
                // Groups[0] is the whole match, so the isolation regex runs only over the text
                // matched by the line regex and never over the rest of the output.
                var versionMatch = Regex.Match(opticsMatch.Groups[0].Value, _firmwareUpdatesettings.VersionIsolationRegex);
                if(versionMatch.Success)
                {
                    var opticsVersion = versionMatch.Groups[0].Value;

                    _logger.LogInformation("Found Optics version: " + opticsVersion);
                    ret.OpticsVersion = new SMIBoardVersion(opticsVersion);
                }
            }

            // Parse the version for the fluidics board, ex "8.10.3.2"
            var fluidicsMatch = Regex.Match(cmdOutput, _firmwareUpdatesettings.FluidicsVersionLineSearchRegex);
            if(fluidicsMatch.Success)
            {
                var versionMatch = Regex.Match(fluidicsMatch.Groups[0].Value, _firmwareUpdatesettings.VersionIsolationRegex);
                if(versionMatch.Success)
                {
                    var fluidicsVersion = versionMatch.Groups[0].Value;

                    _logger.LogInformation("Found Fluidics version: " + fluidicsVersion);
                    ret.FluidicsVersion = new SMIBoardVersion(fluidicsVersion);
                }
            }

            return ret;
        }

        /// <summary>
        /// Holds the latest failure message from any method here; nothing in this class resets it
        /// on success, so it can still show an earlier failure after a later call succeeds.
        /// </summary>
        public string Error { get; set; }

        /// <summary>
        /// Consumers subscribe here to receive the progress and error messages that TriggerEvent
        /// raises.
        /// </summary>
        public BaseEvent FirmwareUpdateEvent { get; set; }

        /// <summary>
        /// Every user-visible progress message passes through here, packed into a DoWorkState with
        /// its severity before it is raised on FirmwareUpdateEvent.
        /// </summary>
        public void TriggerEvent(string msg, LogEventType logEventType)
        {
            // Create the DoWork state
            DoWorkState workState = new DoWorkState
            {
                LogEventType = logEventType,
                Message = msg
            };

            // Trigger the event
            FirmwareUpdateEvent.TriggerEvent(workState);
        }

        /// <summary>
        /// Reads the instrument settings on every call, so a change of machine type is seen without
        /// a restart. Any machine type other than "Hardware" (case-insensitive) counts as a
        /// simulator and raises an Error-level event.
        /// </summary>
        public bool IsHardwareEnvironment()
        {
            _logger.LogInformation("Checking for Hardware environment...");
            bool ret = false;

            // For example, a machine type of "hardware" or "HARDWARE" passes, while "Simulator"
            // takes the else branch.
            if (_instrumentSettings.Read().MachineType.Equals("Hardware", StringComparison.InvariantCultureIgnoreCase))
            {
                ret = true;
            }
            else
            {
                var msg = "Simulator detected. Cannot update firmware.";
                _logger.LogWarning(msg);
                TriggerEvent(msg, LogEventType.Error);
            }

            return ret;
        }

        /// <summary>
        /// Stops the system and telemetry services first and then the hardware service. It collects
        /// one reason per service it could not stop, and reports the system ready only when no
        /// reasons were collected. It blocks the calling thread through every delay and stop call.
        /// </summary>
        public ReadyForFirmwareUpdatesResult SystemReadyForFirmwareUpdate()
        {
            var msg = "Checking system state ready for firmware update...";
            _logger.LogInformation(msg);
            TriggerEvent(msg, LogEventType.Info);

            ReadyForFirmwareUpdatesResult ret = new ReadyForFirmwareUpdatesResult();

            // Check System service status
            ServiceControllerStatus systemServiceStatus = _windowsServiceAdapter.ServiceRunningStatus(_sysService);
            ServiceControllerStatus telServiceStatus = _windowsServiceAdapter.ServiceRunningStatus(_telService);

            // Any state other than Stopped, including pending states, triggers the stop attempt.
            if
            (
                !systemServiceStatus.Equals(ServiceControllerStatus.Stopped) || //If not already stopped
                !telServiceStatus.Equals(ServiceControllerStatus.Stopped) //If not already stopped
            )
            {
                // One or both services running...

                // Try a few times
                _logger.LogInformation("Found System/Telemetry services running. Attempting to stop...");
                // Waits once before the stop, using the configured retry delay value.
                Task.Delay(_smiServiceSettings.DelayBetweenServiceStopRetriesSeconds).GetAwaiter().GetResult();

                // .Result blocks until the adapter has stopped and verified both services
                // together, so a single false covers both of them.
                if (!_windowsServiceAdapter.StopServicesWithVerification(_sysService, _telService).Result)
                {
                    // Failed to stop...
                    // Return not ready
                    _logger.LogError("Failed to stop System/Telemetry service. Reason: " + _windowsServiceAdapter.Error);
                    // Both reasons are added whenever the joint stop fails, because the adapter
                    // result does not say which service stayed up.
                    ret.NotReadyReasons.Add(NotReadyForFirmwareUpdateReason.SystemServiceRunning);
                    ret.NotReadyReasons.Add(NotReadyForFirmwareUpdateReason.TelemetryServiceRunning);
                }
                else
                {
                    _logger.LogInformation("Successfully stopped System/Telemetry.");
                }
            }

            // Check HDS service status
            ServiceControllerStatus hdsServiceStatus = _windowsServiceAdapter.ServiceRunningStatus(_hdsService);

            // The hardware service is checked only after the other two, so its status reflects the
            // state after they were stopped.
            if
            (
                !hdsServiceStatus.Equals(ServiceControllerStatus.Stopped) //If not already stopped
            )
            {
                // Hardware service running...

                // Try a few times
                _logger.LogInformation("Found Hardware service running. Attempting to stop...");

                //If start pending, wait for it to complete...
                if (hdsServiceStatus.Equals(ServiceControllerStatus.StartPending))
                {
                    // A StartPending service gets the configured delay first, so that it can
                    // finish starting before the fixed initialization wait below.
                    Task.Delay(_smiServiceSettings.DelayBetweenServiceStopRetriesSeconds).GetAwaiter().GetResult();
                }

                /////////////////////////////
                // The HDS service requires ~60 seconds for hardware initialization to complete.
				// To confirm that initialization is complete, the actuators must have valid limit switch readings, while some slower circuit 
				// components must have valid voltage readings as well. We must wait at least 60 seconds for these devices to initialize and 
				// have valid first readings. If communication is attempted before the devices initialization, then communication will be in
				// a bad state for the duration and the firmware update will not complete without a hardware and app restart.
                _logger.LogInformation("Waiting 60 seconds for hardware initialization to complete...");
                // This fixed wait runs for any status other than Stopped, not only StartPending,
                // so every readiness check that finds the hardware service up takes at least a
                // minute.
                Task.Delay(60000).GetAwaiter().GetResult();
                /////////////////////////////
                    
                if (!_windowsServiceAdapter.StopService(_hdsService.WindowsServiceName))
                {
                    // Failed to stop...
                    // Return not ready
                    _logger.LogError("Failed to stop Hardware service. Reason: " + _windowsServiceAdapter.Error);
                    // Only the hardware reason is added here; any system or telemetry reasons from
                    // above stay in the list.
                    ret.NotReadyReasons.Add(NotReadyForFirmwareUpdateReason.HardwareServiceRunning);
                }
                else
                {
                    _logger.LogInformation("Hardware service stopped successfully.");
                }
            }
            
            // Set ready
            ret.IsSystemReady = !ret.NotReadyReasons.Any();

            // Log result
            string jsonResult = JsonConvert.SerializeObject(ret, Formatting.Indented);
            // The indented JSON of the result goes to the log only; the event below carries a
            // shorter text.
            _logger.LogInformation("System ready result:\n{0}", jsonResult);

            // Builds one space-separated line from the reason names, for example "System not ready
            // for firmware update. Reasons: HardwareServiceRunning".
            if (!ret.IsSystemReady)
            {
                msg = "System not ready for firmware update. Reasons: ";
                foreach (NotReadyForFirmwareUpdateReason reason in ret.NotReadyReasons)
                {
                    msg += reason.ToString() + " ";
                }

                _logger.LogWarning(msg.Trim());
                TriggerEvent(msg.Trim(), LogEventType.Error);
            }
            else
            {
                msg = "System ready for firmware update.";

                _logger.LogInformation(msg);
                TriggerEvent(msg, LogEventType.Info);
            }

            return ret;
        }

        /// <summary>
        /// Asks the board utility with "-firewall" whether the rule exists. It maps exit code 0 to
        /// Present and exit code 2 to NotPresent. A timeout, a missing exit code or any other exit
        /// code gives CommandError, with Error set.
        /// </summary>
        public Task<FirewallRuleStatus> IsFirewallOpenForSMIBoardUpdate()
        {
            return Task.Run(() =>
            {
                var msg = "Checking firewall open for firmware update...";
                _logger.LogInformation(msg);
                TriggerEvent(msg, LogEventType.Info);

                ProcessResult ret = new ProcessResult();

                string command = GetSMIBoarUtilCommand();
                int timeout = _firmwareUpdatesettings.SMIBoardQueryTimeout;
                string args = "-firewall";

                // The shell call is awaited synchronously inside Task.Run, so the returned task
                // completes only after the utility exits or times out.
                ret = _processMgr.ExecuteShellCommand(command, args, timeout).GetAwaiter().GetResult();

                // Completed being false is treated as a timeout, and no exit code is examined in
                // that case.
                if (!ret.Completed)
                {
                    msg = "CheckFirewall command timed out.";
                    _logger.LogError(msg);
                    Error = msg;
                    TriggerEvent(msg, LogEventType.Warning);
                    return FirewallRuleStatus.CommandError;
                }
                else
                {
                    // Both exit-code checks guard with HasValue first, so a result with no exit
                    // code falls through to the generic failure below.
                    if(ret.ExitCode.HasValue)
                    {
                        if (ret.ExitCode.Value == 0)
                        {
                            msg = "Firewall command success. Firewall rule found.";

                            _logger.LogInformation(msg);
                            TriggerEvent(msg, LogEventType.Info);

                            return FirewallRuleStatus.Present;
                        }
                    }

                    if(ret.ExitCode.HasValue)
                    {
                        if (ret.ExitCode.Value == 2)
                        {
                            msg = "Firewall command success. Firewall rule not found.";

                            _logger.LogInformation(msg);
                            TriggerEvent(msg, LogEventType.Info);

                            return FirewallRuleStatus.NotPresent;
                        }
                    }

                    // The failure text includes the exit code and the captured output, so the
                    // cause can be seen from the event alone.
                    Error = $"Firewall command failed. Exit code: {ret.ExitCode}. {ret.Output}";
                    _logger.LogError(Error);
                    TriggerEvent(Error, LogEventType.Warning);

                    return FirewallRuleStatus.CommandError;
                }
            });
        }

        /// <summary>
        /// Adds an inbound allow rule through netsh for the board update program and returns true
        /// only when netsh completes with exit code 0.
        /// </summary>
        public Task<bool> OpenFirewallForSMIBoardUpdate()
        {
            return Task.Run(() =>
            {
                string msg;
                ProcessResult ret = new ProcessResult();

                // This timeout is fixed here and does not come from the settings used by the other
                // board commands.
                int timeout = 3000;
                string command = "netsh";
                // The rule name and program path in this argument must match what the board
                // utility looks for in its "-firewall" check, or a later check will still report
                // NotPresent.
                string args = @"advfirewall firewall add rule name=""Talvito.SMI HWTestApp"" dir=in action=allow enable=yes program=C:\Gemini\EngTool\hwtestapp.exe";
                
                
                // A timeout or a non-zero exit code both return false, and
                // UpdateControlBoardFirmware then aborts the whole update.
                ret = _processMgr.ExecuteShellCommand(command, args, timeout).GetAwaiter().GetResult();

                if (!ret.Completed)
                {
                    msg = "SetFirewall command timed out.";
                    _logger.LogError(msg);
                    TriggerEvent(msg, LogEventType.Warning);
                    return false;
                }
                else
                {
                    if (ret.ExitCode.HasValue)
                    {
                        if (ret.ExitCode.Value == 0)
                        {
                            msg = "SetFirewall command success.";

                            _logger.LogInformation(msg);
                            TriggerEvent(msg, LogEventType.Info);

                            return true;
                        }
                    }

                    Error = "Firewall command failed. " + ret.Output;
                    Error = "SetFirewall command failed.";

                    _logger.LogError(Error);
                    TriggerEvent(Error, LogEventType.Warning);
                    return false;
                }
            });
        }

        /// <summary>
        /// Returns the resolved image directory only when it exists on disk, and an empty string
        /// otherwise, so callers can test for an empty string instead of checking for null.
        /// </summary>
        public string GetDefaultSMIBoardImageLocation()
        {
            string ret = _firmwareUpdatesettings.SMIBoardFimrwareImageDirectory.Replace(_constants.SMI_HOME_ENV, _constants.SmiHomeDirectory);

            if (Directory.Exists(ret))
            {
                return ret;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Queries both board versions with "-version" and repeats until both versions are
        /// non-empty or the retry limit is used up. It waits the board reset latency after each
        /// unsuccessful attempt and returns the last parsed result, even if it is still incomplete.
        /// </summary>
        public Task<SMIBoardVersions> GetSMIBoardVersions()
        {
            return Task.Run(() =>
            {
                SMIBoardVersions ret = new SMIBoardVersions();
                ProcessResult procRet = new ProcessResult();

                int retries = 0;
                // Taken from the settings; a limit of 0 still allows one attempt because the loop
                // tests at the bottom.
                int retryLimit = _firmwareUpdatesettings.SMIBoardConnectionAttemptRetryLimit;

                // The post-increment test means attempts run up to limit plus one times. With a
                // limit of 2, retries goes 0, 1, 2, giving three attempts, and ends at 3 when all
                // of them fail.
                do
                {
                    var msg = "Getting CosMx board versions...";
                    TriggerEvent(msg, LogEventType.Info);

                    string command = GetSMIBoarUtilCommand();
                    int timeout = _firmwareUpdatesettings.SMIBoardQueryTimeout;
                    string args = "-version";

                    procRet = _processMgr.ExecuteShellCommand(command, args, timeout).GetAwaiter().GetResult();

                    // A timeout leaves ret as it was from any earlier attempt and only records
                    // Error before the wait and retry.
                    if (!procRet.Completed)
                    {
                        msg = "GetVersions command timed out. Retrying...";
                        Error = msg;
                        TriggerEvent(msg, LogEventType.Info);
                    }
                    else
                    {
                        if(procRet.ExitCode.HasValue)
                        {
                            // A completed run with a non-zero exit code logs nothing and simply
                            // falls through to the empty-version check and retry.
                            if (procRet.ExitCode.Value == 0)
                            {
                                _logger.LogInformation("GetVersions command success.");
                                // Parsing replaces ret entirely, so a board found on an earlier
                                // attempt is lost if this attempt's output lacks it.
                                ret = ParseBoardVersions(procRet.Output);

                                TriggerEvent($"Detected Fluidics version: {ret.FluidicsVersion.VersionString}", LogEventType.Info);
                                TriggerEvent($"Detected Optics version: {ret.OpticsVersion.VersionString}", LogEventType.Info);
                            }
                        }
                        else if(!procRet.ExitCode.HasValue)
                        {
                            msg = $"GetVersions command failed. Error code: {procRet.ExitCode}. Returning empty.";
                            _logger.LogError(msg);
                            Error = msg;
                            TriggerEvent(msg, LogEventType.Info);
                        }
                    }

                    // Both boards must report a version to stop early; one empty version means the
                    // full reset wait and another attempt.
                    if(!ret.FluidicsVersion.IsEmpty && !ret.OpticsVersion.IsEmpty)
                    {
                        break;
                    }

                    // Wait for reset
                    msg = "One or more boards returned empty version. Retry wait for reset...";
                    _logger.LogWarning(msg);

                    // The reset latency delay also follows the final failed attempt, so a total
                    // failure costs one more wait before returning.
                    Task.Delay(_firmwareUpdatesettings.SMIBoardResetLatency).GetAwaiter().GetResult();

                }
                while(retries++ < retryLimit);

                // Retries can exceed the limit only after the loop ran out, because a successful
                // break leaves it at the limit or below. In the three-attempt example, retries
                // ends at 3, which is greater than 2.
                if(retries > retryLimit)
                {
                    var msg = "GetVersions retry limit exceeded.";
                    Error = msg;
                    TriggerEvent(msg, LogEventType.Warning);
                }

                return ret;
            });
            
        }

        /// <summary>
        /// Brings one board to its configured target version. Returns true when no flash is needed
        /// (simulator, versions already equal, or a board ahead of target with downgrades off) or
        /// when a flash succeeds. Returns false when the system is not ready, the versions cannot
        /// be read, or the image cannot be found, validated or flashed.
        /// </summary>
        public Task<bool> UpdateSMIBoard(SMIBoardType board)
        {
            return Task.Run(() =>
            {
                string msg;
                // Get current versions
                if (!IsHardwareEnvironment())
                {
                    msg = "Simulator detected. Cannot download firmware. Operation complete.";
                    _logger.LogWarning(msg);
                    TriggerEvent(msg, LogEventType.Error);
                    // A simulator counts as success here, so the caller reports no board failure
                    // for it.
                    return true;
                }

                // Each call repeats the readiness check and its service stops; it only waits and
                // stops when a service is found not Stopped.
                if (!SystemReadyForFirmwareUpdate().IsSystemReady)
                {
                    msg = "System not ready for firmware downloads.";
                    Error = msg;
                    _logger.LogError(msg);
                    TriggerEvent(msg, LogEventType.Warning);
                    return false;
                }

                // Target versions come straight from the settings strings, and they also drive the
                // image directory search below.
                SMIBoardVersions targetVersions = new SMIBoardVersions();
                targetVersions.FluidicsVersion = new SMIBoardVersion(_firmwareUpdatesettings.TargetVersionFluidics);
                targetVersions.OpticsVersion = new SMIBoardVersion(_firmwareUpdatesettings.TargetVersionOptics);

                // Versions are read only after the services are stopped, because that ordering
                // comes from the readiness check above.
                SMIBoardVersions currentVersions = GetSMIBoardVersions().GetAwaiter().GetResult();

                // Both boards must report a version even when only one is being updated, since the
                // check does not look at the board argument.
                if(currentVersions != null && !currentVersions.FluidicsVersion.IsEmpty && !currentVersions.OpticsVersion.IsEmpty)
                {
                    // Get comparison and image path for requested board
                    int comparison = 0;
                    string imagePath = "";

                    // The image path is resolved for the target version before the comparison,
                    // even in the case where no flash follows.
                    switch (board)
                    {
                        case SMIBoardType.SMI_Fluidics:
                            comparison = currentVersions.FluidicsVersion.CompareTo(targetVersions.FluidicsVersion);
                            imagePath = GetSMIBoardFirmwareImagePath(targetVersions.FluidicsVersion.VersionString);
                            break;
                        case SMIBoardType.SMI_Optics:
                            comparison = currentVersions.OpticsVersion.CompareTo(targetVersions.OpticsVersion);
                            imagePath = GetSMIBoardFirmwareImagePath(targetVersions.OpticsVersion.VersionString);
                            break;
                        // A board type not listed above leaves comparison at 0, so it takes the
                        // matching-version branch and returns true.
                        default: break;
                    }

                    // CompareTo below zero means the current version is older than the target;
                    // above zero means newer.
                    if (comparison < 0)
                    {
                        TriggerEvent($"Board {board} firmware is behind target version. Preparing to download image...", LogEventType.Info);

                        // An empty path is returned by GetSMIBoardFirmwareImagePath for every
                        // lookup failure, so a single check covers all of them.
                        if (string.IsNullOrEmpty(imagePath))
                        {
                            msg = "Failed to locate firmware image. Cannot download firmware.";
                            Error = msg;
                            _logger.LogError(msg);
                            TriggerEvent(msg, LogEventType.Warning);
                            return false;
                        }

                        // Verify image
                        if (!ValidateSMIBoardImage(imagePath).GetAwaiter().GetResult())
                        {
                            msg = "Image " + imagePath + " is not valid. Cannot download firmware.";
                            _logger.LogError(msg);
                            TriggerEvent(msg, LogEventType.Warning);
                            return false;
                        }

                        // Flashing happens only after the checksum passes, and the result of the
                        // flash becomes the result of this method.
                        return ForceUpdateSMIBoard(board, imagePath).GetAwaiter().GetResult(); ;
                    }
                    else if (comparison > 0)
                    {
                        TriggerEvent($"Board {board} firmware is ahead of target version.", LogEventType.Info);

                        // The downgrade path repeats the same locate, validate and flash steps as
                        // the upgrade path.
                        if (_firmwareUpdatesettings.AllowSMIBoardDowngrade)
                        {
                            msg = "Firmware downgrades enabled. Preparing to download image...";
                            TriggerEvent(msg, LogEventType.Info);

                            if (string.IsNullOrEmpty(imagePath))
                            {
                                msg = "Failed to locate firmware image. Cannot download firmware.";
                                Error = msg;
                                _logger.LogError(msg);
                                TriggerEvent(msg, LogEventType.Warning);
                                return false;
                            }

                            // Verify image
                            if (!ValidateSMIBoardImage(imagePath).GetAwaiter().GetResult())
                            {
                                msg = "Image " + imagePath + " is not valid. Cannot download firmware.";
                                _logger.LogError(msg);
                                TriggerEvent(msg, LogEventType.Warning);
                                return false;
                            }

                            return ForceUpdateSMIBoard(board, imagePath).GetAwaiter().GetResult(); ;
                        }
                        else
                        {
                            msg = "Firmware downgrades disabled. Bypassing download. Operation complete.";
                            TriggerEvent(msg, LogEventType.Info);
                            // A skipped downgrade returns true so that the board does not count as
                            // failed.
                            return true;
                        }
                    }
                    else
                    {
                        // Equal versions skip the image entirely, so its validity is never checked
                        // in this case.
                        msg = $"Board {board} firmware matches target version. Bypassing downlaod. Operation complete.";
                        TriggerEvent(msg, LogEventType.Info);
                        return true;
                    }
                }
                else
                {
                    // Couldn't get versions...
                    msg = "Failed to get current board versions. Cannot connect to download firmware.";
                    // This branch also covers the case where GetSMIBoardVersions ran out of
                    // retries with one version still empty.
                    Error = msg;
                    _logger.LogError(Error);
                    TriggerEvent(msg, LogEventType.Warning);
                    return false;
                }
            });
        }

        /// <summary>
        /// Flashes the given image with no version or readiness checks, so callers must have
        /// stopped the services and validated the image first. Exit code 0 is followed by the reset
        /// wait and returns true; exit code 2 adds firewall advice; any other outcome returns
        /// false.
        /// </summary>
        public Task<bool> ForceUpdateSMIBoard(SMIBoardType board, string imagePath)
        {
            return Task.Run(() =>
            {
                string msg = $"Downloading image {imagePath} to board {board}...";
                _logger.LogInformation(msg);
                TriggerEvent(msg, LogEventType.Info);

                ProcessResult procRet = new ProcessResult();

                string command = GetSMIBoarUtilCommand();
                // Uses the update timeout setting rather than the query timeout, because flashing
                // is a separate operation from a query.
                int timeout = _firmwareUpdatesettings.SMIBoardUpdateTimeout;
                string args = "";
                string targetBoard = "";

                // The image path is wrapped in quotes so that paths with spaces reach the utility
                // as a single argument.
                switch (board)
                {
                    case SMIBoardType.SMI_Fluidics:
                        args = $"-f \"{imagePath}\"";
                        targetBoard = "Fluidics";
                        break;
                    case SMIBoardType.SMI_Optics:
                        args = $"-o \"{imagePath}\"";
                        targetBoard = "Optics";
                        break;
                    default: break;
                }

                msg = "Updating " + targetBoard + " board firmware. Do not shut down the instrument.";
                _logger.LogInformation(msg);
                TriggerEvent(msg, LogEventType.Info);

                // Blocks until the utility exits or the update timeout passes.
                procRet = _processMgr.ExecuteShellCommand(command, args, timeout).GetAwaiter().GetResult();

                if (!procRet.Completed)
                {
                    msg = "UpdateFirmware command timed out.";
                    _logger.LogError(msg);
                    TriggerEvent(msg, LogEventType.Warning);
                    return false;
                }
                else
                {
                    // ExitCode.Value is read here without a HasValue guard, unlike the query
                    // methods.
                    if(procRet.ExitCode.Value == 0)
                    {
                        _logger.LogInformation("Firmware download command success.");

                        // Block until board restarts (assuming it doesn't already restart...)
                        _logger.LogInformation("Blocking for board reset...");
                        
                        // Waits the configured reset latency so that the board can restart before
                        // the next command reaches it.
                        Task.Delay(_firmwareUpdatesettings.SMIBoardResetLatency).GetAwaiter().GetResult();
                        
                        msg = targetBoard + " board update complete.";
                        _logger.LogInformation(msg);
                        TriggerEvent(msg, LogEventType.Info);

                        return true;
                    }
                    else if(procRet.ExitCode.Value == 2)
                    {
                        // Exit code 2 is reported as a firewall block, and the advice is raised as
                        // a second event so that it shows as its own line.
                        msg = $"Firmware downlaod failed with exit code: {procRet.ExitCode}";
                        var advice = " Firmware download blocked by firewall. Ensure firewall has been opened for HWTestApp.exe";

                        Error = msg + " " + advice;
                        _logger.LogError(Error);
                        TriggerEvent(msg, LogEventType.Warning);
                        TriggerEvent(advice, LogEventType.Warning);

                        return false;
                    }
                    else
                    {
                        msg = $"Firmware downlaod failed with exit code: {procRet.ExitCode}";
                        Error = msg;
                        _logger.LogError(Error);
                        TriggerEvent(msg, LogEventType.Warning);

                        return false;
                    }
                }
            });
        }

        /// <summary>
        /// Returns true only when the image exists, an .md5 file sits in the same directory, and
        /// its first space-separated token equals the image's MD5 digest. Any missing piece gives
        /// false, with Error set and a warning event.
        /// </summary>
        public Task<bool> ValidateSMIBoardImage(string imagePath)
        {
            return Task.Run(() =>
            {
                bool ret = false;
                string msg = "Validating image checksum...";
                _logger.LogInformation(msg);
                TriggerEvent(msg, LogEventType.Info);

                // Get image file
                FileInfo imageFile = new FileInfo(imagePath);

                if (imageFile.Exists)
                {
                    // Get checksum file
                    var checksumFile = imageFile.Directory.EnumerateFiles("*.md5").ToList().FirstOrDefault();

                    // Only the first .md5 file in enumeration order is read, so a directory
                    // holding several checksum files validates against whichever comes first.
                    if(checksumFile != null && checksumFile.Exists)
                    {
                        // Get checksum file data
                        string checksumFileData = File.ReadAllText(checksumFile.FullName);

                        // The expected hash is the text before the first space, which fits the
                        // common "hash  filename" checksum line.
                        if(!string.IsNullOrEmpty(checksumFileData))
                        {
                            // Extract md5
                            string md5 = checksumFileData.Split(' ')[0];

                            // Perform md5 check
                            using (var ck = System.Security.Cryptography.MD5.Create())
                            {
                                // The whole image is read into memory before hashing, so memory
                                // use grows with the image size.
                                byte[] bytes = File.ReadAllBytes(imagePath);
                                byte[] ckHash = ck.ComputeHash(bytes);

                                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                                foreach (var b in ckHash)
                                {
                                    // The "x2" format gives two lowercase hex digits per byte, 32
                                    // characters in all, and the comparison below ignores case, so
                                    // an uppercase checksum file also passes.
                                    sb.Append(b.ToString("x2"));
                                }

                                // Return result
                                if (sb.ToString().Equals(md5, StringComparison.InvariantCultureIgnoreCase))
                                {
                                    ret = true;
                                    msg = "Image checksum valid.";

                                    _logger.LogInformation(msg);
                                    TriggerEvent(msg, LogEventType.Info);
                                }
                                else
                                {
                                    msg = "Image checksum invalid.";
                                    Error = msg;
                                    _logger.LogError(Error);
                                    TriggerEvent(msg, LogEventType.Warning);
                                }
                            }
                        }
                        else
                        {
                            msg = "Checksum file data is not valid. Cannot verify checksum.";
                            Error = msg;
                            _logger.LogError(Error);
                            TriggerEvent(msg, LogEventType.Warning);
                        }
                    }
                    else
                    {
                        msg = "Checksum file not found. Cannot verify checksum.";
                        Error = msg;
                        _logger.LogError(Error);
                        TriggerEvent(msg, LogEventType.Warning);
                    }
                }
                else
                {
                    msg = "Image not found. Cannot verify checksum.";
                    Error = msg;
                    _logger.LogError(Error);
                    TriggerEvent(msg, LogEventType.Warning);
                }

                return ret;
            });
        }

        /// <summary>
        /// Runs the complete update for both boards and always returns true; success or failure is
        /// reported only through events, so callers must watch FirmwareUpdateEvent for the outcome.
        /// </summary>
        public async Task<bool> UpdateControlBoardFirmware()
        {
            if (IsHardwareEnvironment())
            {
                bool proceed = true;

                TriggerEvent($"Preparing for CosMx control board firmware updates...", LogEventType.Info);

                // Check if firewall is open and attempt to open if not
                switch (await IsFirewallOpenForSMIBoardUpdate())
                {
                    // A missing rule leads to one attempt to add it, and the update goes ahead
                    // only if that attempt succeeds.
                    case FirewallRuleStatus.NotPresent:
                        // Attempt to open
                        proceed = await OpenFirewallForSMIBoardUpdate();
                        break;
                    case FirewallRuleStatus.Present:
                        break;
                    // A failed firewall query aborts the update, without any attempt to add the
                    // rule.
                    case FirewallRuleStatus.CommandError:
                        // Error
                        proceed = false;
                        break;
                }

                // Both boards share one firewall check, so a failure here blocks both updates.
                if(proceed)
                {
                    TriggerEvent($"CosMx control board firmware updates in progress. Do not shut down or power off the instrument.", LogEventType.Info);
                    // Fluidics goes first and optics runs whatever the fluidics result was, so one
                    // failed board does not stop the other.
                    bool fluidicsSuccess = await UpdateSMIBoard(SMIBoardType.SMI_Fluidics);
                    bool opticsSuccess = await UpdateSMIBoard(SMIBoardType.SMI_Optics);

                    // The versions are read again only when both updates succeeded; a partial
                    // failure skips the confirmation.
                    if(fluidicsSuccess && opticsSuccess)
                    {
                        TriggerEvent($"CosMx control board firmware updates complete.", LogEventType.Info);

                        TriggerEvent("Waiting for board reset...", LogEventType.Info);

                        // This short pause comes on top of the reset latency that each successful
                        // flash already waited.
                        await Task.Delay(1000);

                        // Re-reading the versions uses the full retry loop, so unresponsive boards
                        // can delay this step by several reset latencies.
                        SMIBoardVersions updatedVersions = await GetSMIBoardVersions();

                        if(updatedVersions != null && !updatedVersions.FluidicsVersion.IsEmpty && !updatedVersions.OpticsVersion.IsEmpty)
                        {
                            TriggerEvent($"Found versions - Fluidics:" + updatedVersions.FluidicsVersion.VersionString + " Optics: " + updatedVersions.OpticsVersion.VersionString, LogEventType.Info);
                            TriggerEvent($"Board connection successful. Updated versions confirmed.", LogEventType.Info);
                        }
                        else
                        {
                            TriggerEvent($"Error connecting to boards after update. Initialization will not be successful. Contact service.", LogEventType.Warning);
                        }
                    }

                    // Each failed board gets its own warning, so both warnings appear when both
                    // updates failed.
                    if(!fluidicsSuccess)
                    {
                        TriggerEvent($"Failed to update CosMx fluidics control board. Contact service for assistance.", LogEventType.Warning);
                    }

                    if(!opticsSuccess)
                    {
                        TriggerEvent($"Failed to update CosMx optics control board. Contact service for assistance.", LogEventType.Warning);
                    }
                }
                else
                {
                    TriggerEvent($"Failed to set up firewall for image download. CosMx control board firmware update aborted.", LogEventType.Error);
                }

            }
            else
            {
                TriggerEvent($"Simulator detected. Bypassing firmware updates.", LogEventType.Info);
            }

            // True is returned for the simulator, the aborted and the failed paths alike.
            return true;
        }
    }
}
