/*
 * Switches telemetry on or off by running a configured command-line executable through the process
 * manager for each configured monitor folder, then changing a forwarder service's start type,
 * saving the enabled flag and starting or stopping a Windows service. Opting in re-adds every
 * folder and creates missing directories, while opting out removes every folder, and the service
 * and settings steps run only when the folder loop ends with exit code 0. Progress, warnings and
 * failures are reported through the SplunkEvent object, which the constructor creates and callers
 * may replace. A separate method runs a server-listing command and classifies its output into a
 * configuration type.
 */
using TalviTo.SMI.Common.ProcessManager;
using TalviTo.SMI.Common.ProcessManager.Models;
using TalviTo.SMI.Common.ServiceAdapters.Models;
using TalviTo.SMI.Common.Settings;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Events;
using TalviTo.SMI.Tools.Common.ServiceAdapters.WindowsServiceAdapter;
using Microsoft.Extensions.Options;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.TelemetryServiceAdapter
{
    public class TelemetryServiceAdapter : ITelemetryServiceAdapter
    {
        /// <summary>
        /// Set once in the constructor from the services settings and used only for the Windows
        /// service name that opt-in starts and opt-out stops.
        /// </summary>
        SMIWindowsService _splunkService;
        private readonly IWindowsServiceAdapter windowsServiceAdapter;
        private readonly IHealthMonitoringSettingsManagement _healthMonitoringSettingsManagement;
        private readonly HealthMonitoringSettings healthMonitoringSettings;
        private readonly IProcessMgr processMgr;

        // Error messages
        private const string AlreadyExists = "one already exists";

        public TelemetryServiceAdapter(
            IWindowsServiceAdapter windowsServiceAdapter,
            IHealthMonitoringSettingsManagement healthMonitoringSettingsManagement,
            IProcessMgr processMgr,
            IOptions<HealthMonitoringSettings> healthMonitoringSettings,
            IOptions<SMIServicesSettings> smiServiceSettings)
        {
            this.windowsServiceAdapter = windowsServiceAdapter;
            this._healthMonitoringSettingsManagement = healthMonitoringSettingsManagement;
            this.healthMonitoringSettings = healthMonitoringSettings.Value;
            this.processMgr = processMgr;
            // Takes the first entry whose key is "Splunk". When no entry has that key,
            // FirstOrDefault yields a default pair, and the field gets the default of its value
            // type.
            this._splunkService = smiServiceSettings.Value.Services.Where(s => s.Key == "Splunk").FirstOrDefault().Value;
            // Created here so that every method in this class can raise events without first
            // checking for null.
            this.SplunkEvent = new SplunkEvent();
        }

        /// <summary>
        /// Gets or sets the error.
        /// </summary>
        /// <value>The error.</value>
        public string Error { get; set; }

        /// <summary>
        /// Gets or sets the splunk event.
        /// </summary>
        /// <value>The splunk event.</value>
        public SplunkEvent SplunkEvent { get; set; }

        /// <summary>
        /// Update health monitoring settings.
        /// </summary>
        public async Task<HealthMonitoring> UpdateHealthMonitoring(bool enable)
        {
            // The settings write is synchronous, so Task.Run moves it off the caller's thread. The
            // saved object is new and sets only TelemetryEnabled, so its other properties keep
            // their defaults.
            return await Task.Run(() =>
            {
                HealthMonitoring healthMonitoring = new HealthMonitoring { TelemetryEnabled = enable };
                _healthMonitoringSettingsManagement.Write(healthMonitoring);
                return healthMonitoring;
            });
        }

        /// <summary>
        /// Read health monitoring
        /// </summary>
        public async Task<HealthMonitoring> GetHealthMonitoring()
        {
            return await Task.Run(() =>
            {
                // Hands back whatever the settings manager reads. No caching or validation happens
                // here.
                return _healthMonitoringSettingsManagement.Read();
            });
        }

        /// <summary>
        /// This function restarts monitoring of folders
        /// </summary>
        /// <remarks>If a folder path is already present it ignores the errors</remarks>
        private ProcessResult RestoreFolderMonitoring()
        {
            // One DoWorkState is reused for every event in the loop, and its type and message are
            // overwritten before each TriggerEvent call.
            DoWorkState doWorkState = new DoWorkState();

            string user = this.healthMonitoringSettings.SplunkUser;
            string pwd = this.healthMonitoringSettings.SplunkPwd;
            // Credentials are joined as "user:pwd" and passed to the argument template as
            // placeholder {1}.
            string user_pwd = user + ":" + pwd;

            string fileName = this.healthMonitoringSettings.SplunkExe;
            int timeOut = this.healthMonitoringSettings.TimeOut;
            string arguments;

            // Starts at exit code 0, so an empty folder list returns success with no command run.
            ProcessResult processResult = new ProcessResult() { Completed = false, ExitCode = 0, Output = "" };
            foreach (string folderPath in this.healthMonitoringSettings.SplunkMonitorFolders)
            {
                // Missing folders are created first, so the add command always gets a path that
                // exists on disk.
                if (!Directory.Exists(folderPath))
                {
                    Directory.CreateDirectory(folderPath);
                }

                doWorkState.LogEventType = LogEventType.Information;
                doWorkState.Message = "Adding monitor path '" + folderPath + "'";
                this.SplunkEvent.TriggerEvent(doWorkState);

                // The template takes the folder as {0} and the credentials as {1}. For example, a
                // template "add monitor {0} -auth {1}" with folder C:\Logs gives "add monitor
                // C:\Logs -auth user:pwd".
                arguments = string.Format(this.healthMonitoringSettings.AddMonitorPathArgs, folderPath, user_pwd);
                // Blocks on the task with .Result. Any exception from the command reaches the
                // caller, where TelemetryOptIn's catch handles it.
                processResult = this.processMgr.ExecuteShellCommand(fileName, arguments, timeOut).Result;

                // Exit code 22 counts as harmless only when the output also contains
                // AlreadyExists. The result is then reset to 0 with empty output, so the loop
                // moves on to the next folder and the caller sees success. A code 22 without that
                // text goes to the error branch.
                if (processResult.ExitCode == 22 && processResult.Output is not null
                    && (processResult.Output?.Contains(AlreadyExists) ??  false))
                {
                    doWorkState.LogEventType = LogEventType.Warning;
                    doWorkState.Message = "Skipping restoring folder '" + folderPath + "'. Already present.";
                    processResult.ExitCode = 0;
                    processResult.Output = "";
                    this.SplunkEvent.TriggerEvent(doWorkState);
                }
                else if (processResult.ExitCode != 0)
                {
                    // The first real failure stops the loop, so later folders are not tried. The
                    // returned output is replaced by the logged message, which includes the tool's
                    // own output.
                    doWorkState.LogEventType = LogEventType.Error;
                    doWorkState.Message = "Failed to restore monitoring folders. " + processResult.Output;
                    this.SplunkEvent.TriggerEvent(doWorkState);
                    processResult.Output = doWorkState.Message;
                    break;
                }
            }

            // After a full pass this is the last folder's result, either normalised to 0 or left
            // as returned.
            return processResult;
        }

        /// <summary>
        /// This function removes monitoring of folders
        /// </summary>
        /// <remarks>If a folder path is not present it ignores the errors</remarks>
        private ProcessResult RemoveFolderMonitoring()
        {
            DoWorkState doWorkState = new DoWorkState();

            string user = this.healthMonitoringSettings.SplunkUser;
            string pwd = this.healthMonitoringSettings.SplunkPwd;
            string user_pwd = user + ":" + pwd;

            string fileName = this.healthMonitoringSettings.SplunkExe;
            int timeOut = this.healthMonitoringSettings.TimeOut;
            string arguments;

            ProcessResult processResult = new ProcessResult() { Completed = false, ExitCode = 0, Output = "" };

            // Unlike restore, no directories are created here, since removal only needs the path
            // string.
            foreach (string folderPath in this.healthMonitoringSettings.SplunkMonitorFolders)
            {
                doWorkState.LogEventType = LogEventType.Information;
                doWorkState.Message = "Removing monitor path '" + folderPath + "'";
                this.SplunkEvent.TriggerEvent(doWorkState);

                arguments = string.Format(this.healthMonitoringSettings.RemoveMonitorPathArgs, folderPath, user_pwd);
                processResult = this.processMgr.ExecuteShellCommand(fileName, arguments, timeOut).Result;

                // Any exit code 22 is treated as "not present", whatever the output says. This is
                // broader than the restore check, which also requires the AlreadyExists text.
                if (processResult.ExitCode == 22)
                {
                    doWorkState.LogEventType = LogEventType.Warning;
                    doWorkState.Message = "Skipping removing monitoring folder '" + folderPath + "'. Not present.";
                    processResult.ExitCode = 0;
                    processResult.Output = "";
                    this.SplunkEvent.TriggerEvent(doWorkState);
                }
                else if (processResult.ExitCode != 0)
                {
                    doWorkState.LogEventType = LogEventType.Error;
                    // Stops at the first failing folder, and later folders keep their monitoring.
                    doWorkState.Message = "Failed to remove monitoring folders. " + processResult.Output;
                    this.SplunkEvent.TriggerEvent(doWorkState);
                    processResult.Output = doWorkState.Message;
                    break;
                }
            }

            // The caller goes on only when this result has exit code 0.
            return processResult;
        }

        /// <summary>
        /// Telemetries the opt in.
        /// </summary>
        public async Task<ProcessResult> TelemetryOptIn()
        {
            DoWorkState doWorkState = new DoWorkState();
            ProcessResult processResult = new ProcessResult() { Completed = false, ExitCode = 0, Output = "" };

            try
            {
                // All folder monitoring must succeed before the service start type, the saved flag
                // or the running service are changed. A nonzero result is returned unchanged.
                processResult = this.RestoreFolderMonitoring();

                if (processResult.ExitCode == 0)
                {
                    string serviceName = this.healthMonitoringSettings.SplunkForwarderService;

                    // A failure to change the start type is only reported as a warning and does
                    // not stop opt-in.
                    ProcessResult serviceChangeResult = this.processMgr.ChangeServiceStartType(serviceName, ServiceStartupType.Startup);
                    if (serviceChangeResult.ExitCode != 0)
                    {
                        doWorkState.LogEventType = LogEventType.Warning;
                        doWorkState.Message = serviceChangeResult.Output;
                        this.SplunkEvent.TriggerEvent(doWorkState);
                    }

                    // The enabled flag is saved before the service starts, so it reads true even
                    // if the start below throws.
                    await this.UpdateHealthMonitoring(true);

                    doWorkState.LogEventType = LogEventType.Information;
                    doWorkState.Message = "Starting splunk service";
                    this.SplunkEvent.TriggerEvent(doWorkState);
                    // Any exception from starting the service is caught below and turned into exit
                    // code -1.
                    this.windowsServiceAdapter.StartService(this._splunkService.WindowsServiceName);
                }
            }
            catch (Exception ex)
            {
                doWorkState.LogEventType = LogEventType.Error;
                doWorkState.Message = "Exception opting into Telemetry, " + ex.Message;
                this.SplunkEvent.TriggerEvent(doWorkState);
                // This overwrites the exit code and output of whatever result was last assigned,
                // including one returned by the folder loop.
                processResult.ExitCode = -1;
                processResult.Output = doWorkState.Message;
            }
            return processResult;
        }

        /// <summary>
        /// Telemetries the opt out.
        /// </summary>
        public async Task<ProcessResult> TelemetryOptOut()
        {
            DoWorkState doWorkState = new DoWorkState();
            ProcessResult processResult = new ProcessResult() { Completed = false, ExitCode = 0, Output = "" };

            try
            {
                // Opt-out mirrors opt-in: folders are removed first, and the other steps run only
                // on exit code 0.
                processResult = this.RemoveFolderMonitoring();

                if (processResult.ExitCode == 0)
                {
                    string serviceName = this.healthMonitoringSettings.SplunkForwarderService;

                    // Opt-out disables the forwarder, so it does not come back at the next start.
                    ProcessResult serviceChangeResult = this.processMgr.ChangeServiceStartType(serviceName, ServiceStartupType.Disabled);
                    // As with opt-in, a failed start-type change only warns.
                    if (serviceChangeResult.ExitCode != 0)
                    {
                        doWorkState.LogEventType = LogEventType.Warning;
                        doWorkState.Message = serviceChangeResult.Output;
                        this.SplunkEvent.TriggerEvent(doWorkState);
                    }

                    // The flag is saved as false before the stop request, so a failed stop still
                    // leaves telemetry recorded as disabled.
                    await this.UpdateHealthMonitoring(false);

                    doWorkState.LogEventType = LogEventType.Information;
                    doWorkState.Message = "Stopping splunk service";
                    this.SplunkEvent.TriggerEvent(doWorkState);
                    // Exceptions from stopping the service fall into the catch below, which sets
                    // exit code -1.
                    this.windowsServiceAdapter.StopService(this._splunkService.WindowsServiceName);
                }
            }
            catch (Exception ex)
            {
                doWorkState.LogEventType = LogEventType.Error;
                doWorkState.Message = "Exception opting out of Telemetry, " + ex.Message;
                this.SplunkEvent.TriggerEvent(doWorkState);
                processResult.ExitCode = -1;
                processResult.Output = doWorkState.Message;
            }
            return processResult;
        }

        /// <summary>
        /// This function determines the Telemetry configuration type based on the Splunk servers
        /// configured in the Splunk deployment_client.conf file
        /// </summary>
        public async Task<TelemetryConfigurationType> DetermineTelemetryConfiguration()
        {
            DoWorkState doWorkState = new DoWorkState();

            string user = this.healthMonitoringSettings.SplunkUser;
            string pwd = this.healthMonitoringSettings.SplunkPwd;
            string user_pwd = user + ":" + pwd;

            string fileName = this.healthMonitoringSettings.SplunkExe;
            int timeOut = this.healthMonitoringSettings.TimeOut;
            string arguments;

            ProcessResult processResult = new ProcessResult() { Completed = false, ExitCode = 0, Output = "" };
            // None is the result for every failure path: a nonzero exit, null output, unrecognised
            // output or an exception.
            TelemetryConfigurationType configurationType = TelemetryConfigurationType.None;

            try
            {
                doWorkState.LogEventType = LogEventType.Information;
                doWorkState.Message = "Determining Telemetry configuration type";
                this.SplunkEvent.TriggerEvent(doWorkState);

                // This template takes only the credentials, as placeholder {0}.
                arguments = string.Format(this.healthMonitoringSettings.ListServerArgs, user_pwd);
                // Awaited here, unlike the folder helpers, which block with .Result.
                processResult = await this.processMgr.ExecuteShellCommand(fileName, arguments, timeOut);

                if (processResult.ExitCode != 0)
                {
                    configurationType = TelemetryConfigurationType.None;
                    doWorkState.LogEventType = LogEventType.Error;
                    doWorkState.Message = "Failed determining Telemetry configuration type. " + processResult.Output;
                    this.SplunkEvent.TriggerEvent(doWorkState);
                }
                else
                {
                    if (processResult.Output == null)
                    {
                        configurationType = TelemetryConfigurationType.None;
                        doWorkState.LogEventType = LogEventType.Error;
                        doWorkState.Message = "Failed determining Telemetry configuration type.";
                        this.SplunkEvent.TriggerEvent(doWorkState);
                    }
                    else
                    {
                        configurationType = TelemetryConfigurationType.None;
                        // The ".preprod" check comes first, so output containing both markers
                        // counts as Preproduction. For example, "srv.preprod:8089
                        // srv.talvito:8089" gives Preproduction, "srv.talvito:8089" gives
                        // Production, and output with neither gives None.
                        if (processResult.Output.Contains(".preprod"))
                        {
                            configurationType = TelemetryConfigurationType.Preproduction;
                        }
                        else if (processResult.Output.Contains(".talvito"))
                        {
                            configurationType = TelemetryConfigurationType.Production;
                        }
                        ;
                    }
                    ;
                };
            }
            catch (Exception ex)
            {
                doWorkState.LogEventType = LogEventType.Error;
                // No result is returned for failures, so callers can tell a failure from an
                // unconfigured system only through the error event.
                doWorkState.Message = "Exception determining Telemetry configuration type, " + ex.Message;
                this.SplunkEvent.TriggerEvent(doWorkState);
            };
            return configurationType;
        }
    }
}
