/*
 * Manages the lifecycle of the Windows services listed in SMIServicesSettings. It installs them
 * with PowerShell New-Service and removes them with sc.exe. It starts and stops them through
 * ServiceController, keeps a machine-wide SMI_<Name> environment variable per service, queries an
 * HTTP health endpoint with a bearer token, and clears out locked kernel-driver .sys files. Batch
 * operations walk the configured services sorted by StartOrder or StopOrder, and a negative order
 * means the service is skipped. Progress goes out as DoWorkState messages through
 * ToggleServicesEvent. Failures come back as a false return, with the reason left in the shared
 * Error string, which later failures overwrite and successes never clear.
 */
using Microsoft.Extensions.Options;
using TalviTo.SMI.Common.ServiceAdapters.Models;
using TalviTo.SMI.Common.Settings;
using TalviTo.SMI.Tools.Common.ServiceAdapters.AuthClientAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Events;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Helpers;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Models;
using TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Threading.Tasks;
using File = System.IO.File;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.WindowsServiceAdapter
{
    /// <summary>
    /// Holds one settings snapshot and one mutable Error string, so callers sharing an instance
    /// also share the last error text.
    /// </summary>
    public class WindowsServiceAdapter : IWindowsServiceAdapter
    {
        private readonly IAuthClientAdapter authClientAdapter;
        /// <summary>
        /// The service configured under the "Application" key, used as the token source for every
        /// health check. If that key is absent, FirstOrDefault yields a default pair and this field
        /// is null.
        /// </summary>
        private SMIWindowsService _adsService;
        private readonly ISystemInformation _systemInformation;
        /// <summary>
        /// Taken from IOptions.Value once in the constructor; every method reads timeouts, retry
        /// counts and the service map from this same object.
        /// </summary>
        private SMIServicesSettings smiServiceSettings;
        private NetworkCommunicationSettings networkCommunicationSettings;
        private readonly IVersionSettingsManagement versionSettingsManagement;

        public WindowsServiceAdapter(
             IOptions<SMIServicesSettings> smiServiceSettings,
             IAuthClientAdapter authClientAdapter,
             IOptions<NetworkCommunicationSettings> networkCommunicationSettings,
             ISystemInformation systemInformation,
             IVersionSettingsManagement versionSettingsManagement)
        {
            this.authClientAdapter = authClientAdapter;
            this.smiServiceSettings = smiServiceSettings.Value;
            this.networkCommunicationSettings = networkCommunicationSettings.Value;
            // Searches the map's entries by key rather than indexing, so a missing key gives null
            // instead of throwing here.
            _adsService = smiServiceSettings.Value.Services.FirstOrDefault(s => s.Key == "Application").Value;
            _systemInformation = systemInformation;
            this.versionSettingsManagement = versionSettingsManagement;
            // Created eagerly so every method can raise events without a null check; the public
            // setter lets a caller swap in another event object.
            ToggleServicesEvent = new ToggleServicesEvent();
        }

        /// <summary>
        /// Shortcut that wraps a message and level in a new DoWorkState; EnsureServiceHealth
        /// reports through this, and the other methods build their own state objects.
        /// </summary>
        public void TriggerEvent(string msg, LogEventType logEventType)
        {
            var state = new DoWorkState
            {
                LogEventType = logEventType,
                Message = msg
            };
            ToggleServicesEvent.TriggerEvent(state);
        }

        /// <summary>
        /// Last failure reason, written by RunCommand, the service calls and the network check just
        /// before they return false; callers read it right after a false result.
        /// </summary>
        public string Error { get; set; }

        public ToggleServicesEvent ToggleServicesEvent { get; set; }

        /// <summary>
        /// Wraps a value as a PowerShell single-quoted literal by doubling embedded quotes, so
        /// O'Brien becomes 'O''Brien' and null becomes ''.
        /// </summary>
        private static string QuotePowerShell(string value)
        {
            return "'" + (value ?? string.Empty).Replace("'", "''") + "'";
        }

        /// <summary>
        /// Runs an external program hidden, waits for it to end, and treats exit code 0 as success.
        /// On any other code it builds Error from the code plus any stdout and stderr text; success
        /// leaves Error as it was.
        /// </summary>
        private bool RunCommand(string command, string arguments)
        {
            var processInfo = new ProcessStartInfo(command, arguments)
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                RedirectStandardInput = true
            };

            var process = new Process();

            try
            {
                process.StartInfo = processInfo;

                process.Start();

                // WaitForExit without a timeout blocks the calling thread until the child process
                // ends.
                process.WaitForExit();

                if (process.ExitCode != 0)
                {
                    // Output is only read on failure, because only the error message uses it.
                    var output = process.StandardOutput.ReadToEnd();
                    var error = process.StandardError.ReadToEnd();

                    Error = $"Failed to run command {command}. Exit code: {process.ExitCode}";

                    if (output.Length > 0)
                    {
                        Error += " StdOut: " + output;
                    }

                    if (error.Length > 0)
                    {
                        Error += " StdErr: " + error;
                    }

                    return false;
                }
            }
            catch (Exception ex)
            {
                // Covers failures to launch, such as an executable that cannot be found; the
                // process exit code is never checked in that case.
                Error = "Exception running command " + command + ". " + ex.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes the variable at machine scope and at process scope, skipping each write when the
        /// stored value already matches; it returns false with Error set if either read or write
        /// throws.
        /// </summary>
        private bool SetGlobalEnvironment(string envVarName, string envVarValue)
        {
            try
            {
                if (Environment.GetEnvironmentVariable(envVarName, EnvironmentVariableTarget.Machine) == null || Environment.GetEnvironmentVariable(envVarName, EnvironmentVariableTarget.Machine).CompareTo(envVarValue) != 0)
                {
                    // Machine scope persists the value for processes started later, including the
                    // services installed here.
                    Environment.SetEnvironmentVariable(envVarName, envVarValue, EnvironmentVariableTarget.Machine);
                }

                if (Environment.GetEnvironmentVariable(envVarName, EnvironmentVariableTarget.Process) == null || Environment.GetEnvironmentVariable(envVarName, EnvironmentVariableTarget.Process).CompareTo(envVarValue) != 0)
                {
                    // The running process does not pick up machine-scope changes, so it is also
                    // set here so this process and children it starts see the value at once. An
                    // empty value removes the variable, which is how UninstallCosMxServices clears
                    // it.
                    Environment.SetEnvironmentVariable(envVarName, envVarValue, EnvironmentVariableTarget.Process);
                }

                return true;
            }
            catch (Exception ex)
            {
                Error = "Exception setting environment variable " + envVarName + ". " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Passes action and args straight into a netsh command line; for action "add", name "X"
        /// and args "dir=in action=allow" the arguments become: advfirewall firewall add rule
        /// name="X" dir=in action=allow. The application value only appears in the progress
        /// message.
        /// </summary>
        public bool SetFirewallRule(string application, string name, string action, string args)
        {
            var state = new DoWorkState
            {
                LogEventType = LogEventType.Information
            };

            var arguments = $"advfirewall firewall {action} rule name=\"{name}\" {args}";
            state.Message = "Setting firewall rule for '" + application + "'";
            ToggleServicesEvent.TriggerEvent(state);
            return RunCommand("netsh.exe", arguments);
        }

        /// <summary>
        /// Changes the startup type through PowerShell Set-Service when the service exists.
        /// </summary>
        public bool SetServiceStartupType(string serviceName, StartupType startupType = StartupType.Manual)
        {
            var state = new DoWorkState
            {
                LogEventType = LogEventType.Information
            };


            if (IsServiceInstalled(serviceName))
            {
                state.Message = $"Change service {serviceName} startup type to {startupType}";
                ToggleServicesEvent.TriggerEvent(state);
                // The StartupType enum is written by its member name, so the names must match
                // values that Set-Service accepts.
                return RunCommand("powershell.exe", $"Set-Service -Name {QuotePowerShell(serviceName)} -StartupType {startupType}");
            }

            state.Message = "Cannot change service " + serviceName + " startup type it is not installed";
            state.LogEventType = LogEventType.Warning;
            ToggleServicesEvent.TriggerEvent(state);
            // A missing service only raises a warning and still counts as success, so batch
            // callers keep going.
            return true;
        }

        public bool InstallService(string serviceName, string displayName, string servicePath, StartupType startupType = StartupType.Manual)
        {
            // Display name, binary path and name are quoted with QuotePowerShell, so spaces or
            // quotes in a path stay within one argument; the startup type is written as its enum
            // name.
            return RunCommand("powershell.exe", $"New-Service -Name {QuotePowerShell(serviceName)} -BinaryPathName {QuotePowerShell(servicePath)} -DisplayName {QuotePowerShell(displayName)} -StartupType {startupType}");
        }

        public bool UninstallService(string serviceName)
        {
            // sc.exe exits with a non-zero code when the service does not exist, and RunCommand
            // turns that into false with the sc output in Error.
            return RunCommand("sc.exe", "delete " + serviceName);
        }

        /// <summary>
        /// Stops and then starts the service, ignoring both results, so it reports true even when a
        /// step failed; only Error shows the failure.
        /// </summary>
        public bool RestartService(string serviceName)
        {
            StopService(serviceName);
            StartService(serviceName);
            return true;
        }

        /// <summary>
        /// Any state other than Running, including pending states, counts as nothing to do and
        /// returns true. Otherwise it sends the stop request and waits up to
        /// WaitForServiceTimeoutSeconds for Stopped.
        /// </summary>
        public bool StopService(string serviceName)
        {
            var service = new ServiceController(serviceName);

            try
            {
                // Reading Status for a name that is not installed throws, which lands in the
                // general catch below.
                if (service.Status != ServiceControllerStatus.Running)
                {
                    return true;
                }

                service.Stop();
                service.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(smiServiceSettings.WaitForServiceTimeoutSeconds));
            }
            catch (System.ServiceProcess.TimeoutException ex)
            {
                // WaitForStatus throws System.ServiceProcess.TimeoutException when the wait
                // expires; this branch keeps that case apart so the message can name the timeout.
                Error = $"Failed to stop service {serviceName} within {smiServiceSettings.WaitForServiceTimeoutSeconds}sec";

                if (ex.InnerException != null)
                {
                    Error += " " + ex.InnerException.Message;
                }

                return false;
            }
            catch (Exception ex)
            {
                // The outer exception's own message is not added; only an inner exception's
                // message is appended when one exists.
                Error = "Exception stopping service " + serviceName + ".";

                if (ex.InnerException != null)
                {
                    Error += " " + ex.InnerException.Message;
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Mirrors StopService: only a service in the Stopped state is started, and any other
        /// state, including pending ones, returns true at once.
        /// </summary>
        public bool StartService(string serviceName)
        {
            var service = new ServiceController(serviceName);

            try
            {
                if (service.Status != ServiceControllerStatus.Stopped)
                {
                    return true;
                }

                service.Start();
                service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(smiServiceSettings.WaitForServiceTimeoutSeconds));
            }
            catch (System.ServiceProcess.TimeoutException ex)
            {
                Error = $"Failed to start service {serviceName} within {smiServiceSettings.WaitForServiceTimeoutSeconds}sec";

                if (ex.InnerException != null)
                {
                    Error += " " + ex.InnerException.Message;
                }

                return false;
            }
            catch (Exception ex)
            {
                Error = "Exception starting service " + serviceName + ".";

                if (ex.InnerException != null)
                {
                    Error += " " + ex.InnerException.Message;
                }

                return false;
            }

            return true;
        }

        public bool IsServiceInstalled(string serviceName)
        {
            // Compares ServiceName exactly and case-sensitively against all Win32 services on the
            // machine; GetServices does not list device drivers.
            var service = ServiceController.GetServices().FirstOrDefault(s => s.ServiceName == serviceName);

            return service != null;
        }

        /// <summary>
        /// Returns Running for services marked AssumeRunning without touching the service manager,
        /// and Stopped for names that are not installed, so callers never hit the exception Status
        /// throws for unknown names.
        /// </summary>
        public ServiceControllerStatus ServiceRunningStatus(SMIWindowsService service)
        {
            if (service.AssumeRunning)
            {
                return ServiceControllerStatus.Running;
            }
            else if (!IsServiceInstalled(service.WindowsServiceName))
            {
                return ServiceControllerStatus.Stopped;
            }
            // A new controller each call, so the Status read is current rather than cached.
            var controller = new ServiceController
            {
                ServiceName = service.WindowsServiceName
            };

            return controller.Status;
        }

        public HealthStatus ServiceHealthStatus(SMIWindowsService service)
        {
            // AssumeRunning services skip the process check but still go through the HTTP probe
            // below.
            if (!service.AssumeRunning && ServiceRunningStatus(service) != ServiceControllerStatus.Running)
            {
                return HealthStatus.Unavailable;
            }

            try
            {
                // The token always comes from the Application service's settings, whatever service
                // is probed. .Result blocks until the token task completes, and a failure there
                // surfaces as an exception caught below.
                var token = authClientAdapter.GetAccessToken(_adsService).Result;
                // A relative path, so the client from CreateHttpClient must carry a base address
                // for the request to resolve.
                var url = "smi-service/health-check";

                var cli = authClientAdapter.CreateHttpClient(service);

                cli.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", token);

                var response = cli.GetAsync(url).Result;

                // Only 200 is trusted; any other status, including other 2xx codes, maps to
                // Unavailable without reading the body.
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var status = JsonHelpers.DeserializeResponse<SMIHealthReport>(response);
                    return status.Status;
                }
                else
                {
                    return HealthStatus.Unavailable;
                }
            }
            catch (Exception ex)
            {
                // Exceptions thrown through .Result arrive wrapped, so this message may be the
                // wrapper's rather than the original's.
                Error = "ServiceHealthStaus Exception. " + ex.Message;
                return HealthStatus.Unavailable;
            }
        }

        /// <summary>
        /// Installs services in ascending StartOrder, skipping negative orders. Each installed or
        /// already present service also gets its SMI_ variable set. The loop stops at the first
        /// service whose install or variable step fails, so later services are left untouched.
        /// </summary>
        public bool InstallCosMxServices()
        {
            var status = true;

            foreach (var service in smiServiceSettings.Services.Values.OrderBy(x => x.StartOrder).ToList())
            {
                // status is reset for each service, so the final return reflects only the last
                // service handled, which is the failing one if the loop broke early.
                status = true;
                DoWorkState state = null;
                if (service.StartOrder < 0)
                {
                    state = new DoWorkState
                    {
                        LogEventType = LogEventType.Information,
                        Message = "Skipping service " + service.Name
                    };
                    ToggleServicesEvent.TriggerEvent(state);
                }
                else
                {
                    // Tracks whether this call created the service, so the rollback below only
                    // removes services it installed itself.
                    var installedHere = false;
                    if (IsServiceInstalled(service.WindowsServiceName))
                    {
                        state = new DoWorkState
                        {
                            LogEventType = LogEventType.Information,
                            Message = "Service " + service.Name + " already installed"
                        };
                        ToggleServicesEvent.TriggerEvent(state);
                    }
                    else
                    {
                        state = new DoWorkState
                        {
                            LogEventType = LogEventType.Information,
                            Message = "Installing service " + service.Name
                        };
                        ToggleServicesEvent.TriggerEvent(state);
                        // Path is <configuration path>\<Name>\<ExeName>, falling back to
                        // <WindowsServiceName>.exe. For Name "Foo", WindowsServiceName "FooSvc"
                        // and no ExeName, this gives <config>\Foo\FooSvc.exe.
                        var servicePath = Path.Combine(versionSettingsManagement.GetConfigurationPath(), service.Name, service.ExeName == null ? service.WindowsServiceName + ".exe" : service.ExeName);
                        // The Windows service name doubles as the display name.
                        installedHere = InstallService(service.WindowsServiceName, service.WindowsServiceName, servicePath, service.StartupType);
                        if (!installedHere)
                        {
                            // Reuses the state object from the "Installing" message, now turned
                            // into the error report.
                            state.Message = Error;
                            state.LogEventType = LogEventType.Error;
                            ToggleServicesEvent.TriggerEvent(state);
                            status = false;
                        }
                    }

                    // Each service gets its own variable name, e.g. Name "Foo" gives SMI_Foo; the
                    // value is the same environment string for all services.
                    var envVarName = "SMI_" + service.Name;

                    state = new DoWorkState
                    {
                        LogEventType = LogEventType.Information,
                        Message = "Set environment variable " + envVarName
                    };
                    ToggleServicesEvent.TriggerEvent(state);

                    // An install failure above does not skip this step; the variable is still set
                    // before the loop breaks.
                    var envVarValue = _systemInformation.GetAtoMxEnvironment();
                    if (!SetGlobalEnvironment(envVarName, envVarValue))
                    {
                        // Rolls back an install made by this call when the variable cannot be set,
                        // so a service is not left installed without its environment. The uninstall
                        // result is ignored, so Error keeps the environment failure.
                        if (installedHere)
                        {
                            UninstallService(service.WindowsServiceName);
                        }
                        state.Message = Error;
                        state.LogEventType = LogEventType.Error;
                        ToggleServicesEvent.TriggerEvent(state);
                        status = false;
                    }
                }

                // Stops on the first failure, leaving services already handled installed.
                if (!status)
                {
                    break;
                }
            }

            return status;
        }

        /// <summary>
        /// Removes services in ascending StopOrder, skipping negative orders, and returns false at
        /// the first sc delete failure. After each successful delete it clears that service's SMI_
        /// variable with an empty value and ignores the result.
        /// </summary>
        public bool UninstallCosMxServices()
        {
            foreach (var service in smiServiceSettings.Services.Values.OrderBy(x => x.StopOrder).ToList())
            {
                if (service.StopOrder < 0)
                {
                    var state = new DoWorkState
                    {
                        LogEventType = LogEventType.Information,
                        Message = "Skipping service " + service.Name
                    };
                    ToggleServicesEvent.TriggerEvent(state);
                }
                else
                {
                    var state = new DoWorkState
                    {
                        LogEventType = LogEventType.Information,
                        Message = "Uninstalling service " + service.Name
                    };
                    ToggleServicesEvent.TriggerEvent(state);
                    // A service that was never installed makes sc fail, so uninstalling an
                    // incomplete set stops at the first missing one.
                    if (!UninstallService(service.WindowsServiceName))
                    {
                        state.Message = Error;
                        state.LogEventType = LogEventType.Error;
                        ToggleServicesEvent.TriggerEvent(state);
                        return false;
                    }


                    var envVarName = "SMI_" + service.Name;

                    SetGlobalEnvironment(envVarName, "");
                }
            }

            return true;
        }

        /// <summary>
        /// Starts, stops or restarts services as the Mode asks. A set Name picks the matching
        /// configured services in map order. Start mode uses every service sorted by StartOrder.
        /// Other modes first stop the System and Telemetry services together, then walk all
        /// services by StopOrder.
        /// </summary>
        public bool ToggleCosMxServices(ServiceControl serviceControl)
        {
            var state = new DoWorkState
            {
                LogEventType = LogEventType.Information
            };

            List<SMIWindowsService> configuredServices;

            // Matching is on WindowsServiceName, not on the map key or Name.
            if (serviceControl.Name != null)
            {
                configuredServices = smiServiceSettings.Services.Values.Where(x => x.WindowsServiceName == serviceControl.Name).ToList();
            }
            else if (serviceControl.Mode == ServiceMode.Start)
            {
                configuredServices = smiServiceSettings.Services.Values.OrderBy(x => x.StartOrder).ToList();
            }
            else
            {
                state.Message = "Stopping CosMx Telemetry and System Services";
                ToggleServicesEvent.TriggerEvent(state);

                // Both keys are looked up by name; these two are stopped first, with verification,
                // before the other services are touched.
                var systemService = smiServiceSettings.Services.FirstOrDefault(s => s.Key == "System").Value;
                var telemetryService = smiServiceSettings.Services.FirstOrDefault(s => s.Key == "Telemetry").Value;
                // .Result blocks until the verified stop finishes, and failure aborts the whole
                // stop without touching the other services.
                if (!StopServicesWithVerification(systemService, telemetryService).Result)
                {
                    return false;
                }

                // System and Telemetry are in this list too, but their next check finds them
                // stopped, so they are only reported as already stopped.
                configuredServices = smiServiceSettings.Services.Values.OrderBy(x => x.StopOrder).ToList();


                state.Message = "Stopping CosMx remaining Services";
                ToggleServicesEvent.TriggerEvent(state);
            }

            foreach (var service in configuredServices)
            {
                // Skipping is decided by StartOrder in every mode, including stop and restart.
                if (service.StartOrder < 0)
                {
                    state.LogEventType = LogEventType.Information;
                    state.Message = "Skipping service " + service.Name;
                    ToggleServicesEvent.TriggerEvent(state);
                    continue;
                }

                // The shared state object may still carry the Error level from the last item, so
                // the level is reset before each service.
                state.LogEventType = LogEventType.Information;

                if (serviceControl.Mode == ServiceMode.Start)
                {
                    // ServiceRunningStatus reports AssumeRunning services as Running, so start
                    // mode never starts them.
                    if (ServiceRunningStatus(service) == ServiceControllerStatus.Running)
                    {
                        state.Message = "Service " + service.Name + " already running";
                        ToggleServicesEvent.TriggerEvent(state);
                        continue;
                    }

                    state.Message = "Starting service " + service.Name;
                    ToggleServicesEvent.TriggerEvent(state);
                    if (!StartService(service.WindowsServiceName))
                    {
                        state.Message = Error;
                        state.LogEventType = LogEventType.Error;
                        ToggleServicesEvent.TriggerEvent(state);
                        // A start failure is reported and the loop moves on, so start mode always
                        // ends with true.
                        continue;
                    }
                }
                else if (serviceControl.Mode == ServiceMode.Stop)
                {
                    // Uninstalled services read as Stopped and are passed over; AssumeRunning
                    // services read as Running and are sent a stop.
                    if (ServiceRunningStatus(service) == ServiceControllerStatus.Stopped)
                    {
                        state.Message = "Service " + service.Name + " already stopped";
                        ToggleServicesEvent.TriggerEvent(state);
                        continue;
                    }

                    state.Message = "Stopping service " + service.Name;
                    ToggleServicesEvent.TriggerEvent(state);
                    if (!StopService(service.WindowsServiceName))
                    {
                        state.Message = Error;
                        state.LogEventType = LogEventType.Error;
                        ToggleServicesEvent.TriggerEvent(state);
                        // Unlike start mode, the first stop failure ends the call with false.
                        return false;
                    }
                }
                else
                {
                    // Any mode other than Start and Stop restarts each service. Both results are
                    // ignored, and each step is followed by a fixed 2 second blocking wait.
                    state.Message = "Stopping service " + service.Name;
                    ToggleServicesEvent.TriggerEvent(state);
                    StopService(service.WindowsServiceName);
                    Task.Delay(2000).Wait();
                    state.Message = "Starting service " + service.Name;
                    ToggleServicesEvent.TriggerEvent(state);
                    StartService(service.WindowsServiceName);
                    Task.Delay(2000).Wait();
                }
            }

            return true;
        }

        /// <summary>
        /// Starts the service only when it reads as Stopped, then polls the health endpoint until
        /// it reports Ok or the attempts run out. Running out of attempts still returns true; only
        /// a start failure or an exception returns false.
        /// </summary>
        public async Task<bool> EnsureServiceHealth(SMIWindowsService smiService)
        {
            try
            {
                TriggerEvent("Ensuring " + smiService.Name + " service is running and healthy", LogEventType.Information);
                // Pending states such as StartPending are not Stopped, so they take the "already
                // running" branch with no health check.
                if (ServiceRunningStatus(smiService) == ServiceControllerStatus.Stopped)
                {
                    TriggerEvent("Starting " + smiService.Name + " service", LogEventType.Information);
                    if (!StartService(smiService.WindowsServiceName))
                    {
                        return false;
                    }

                    TriggerEvent("Checking " + smiService.Name + " service health", LogEventType.Information);
                    var attempts = 0;
                    // At most WaitForServiceHealthAttempts probes, with WaitForServiceHealthDelay
                    // milliseconds after each non-Ok result; for example, 5 attempts with 2000 ms
                    // wait up to about 10 seconds.
                    while (attempts < smiServiceSettings.WaitForServiceHealthAttempts)
                    {
                        var status = ServiceHealthStatus(smiService);
                        if (status == HealthStatus.Ok)
                        {
                            TriggerEvent($"{smiService.Name} service is {status}", LogEventType.Success);
                            break;
                        }

                        TriggerEvent($"{smiService.Name} service state is {status}", LogEventType.Information);
                        await Task.Delay(smiServiceSettings.WaitForServiceHealthDelay);
                        attempts++;
                    }
                }
                else
                {
                    TriggerEvent(smiService.Name + " service is running and healthy", LogEventType.Information);
                }

                return true;
            }
            catch (Exception ex)
            {
                Error = "Exception ensuring " + smiService.Name + " health. " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Sends GET requests to url until one returns 200. Each outer pass makes up to
        /// CheckNetworkCommunicationRetries requests on a new client, and the outer loop repeats
        /// while retryAttempts &lt;= that same count. With Retries = 3 that is up to 4 passes of 3
        /// requests each, 12 in total.
        /// </summary>
        public async Task<bool> CheckNetworkCommunication(string url)
        {
            var retryAttempts = 0;

            var result = false;

            do
            {
                retryAttempts++;

                try
                {
                    // A new client per pass, disposed at the end of the pass by the using
                    // declaration.
                    using var client = new System.Net.Http.HttpClient();

                    // The timeout setting is read as seconds here; the pause between tries is
                    // CheckNetworkCommunicationDelay, in milliseconds.
                    client.Timeout = TimeSpan.FromSeconds(networkCommunicationSettings.CheckNetworkCommunicationTimeout);
                    // Asks the server to close the connection after each response, so each try
                    // opens a new connection.
                    client.DefaultRequestHeaders.ConnectionClose = true;

                    System.Net.Http.HttpResponseMessage response = null;
                    for (var i = 0; i < networkCommunicationSettings.CheckNetworkCommunicationRetries; i++)
                    {
                        // A thrown request exception ends the inner loop for this pass; the outer
                        // loop then starts a new pass while tries remain.
                        response = await client.GetAsync(url);

                        if (response.StatusCode == System.Net.HttpStatusCode.OK)
                        {
                            result = true;
                            break;
                        }

                        // Non-200 responses do not throw; they lead to a pause of
                        // CheckNetworkCommunicationDelay milliseconds before the next request.
                        await Task.Delay(networkCommunicationSettings.CheckNetworkCommunicationDelay);
                    }

                    if (!result)
                    {
                        // Reports the status code of the last response in this pass.
                        Error = $"There was a network communication problem. ({response.StatusCode}).";
                    }
                }
                catch (System.Net.Http.HttpRequestException ex)
                {
                    // When an inner exception exists, its message replaces the outer one, since it
                    // usually names the socket or DNS cause.
                    Error = "There was a network communication problem. " + ex.Message;
                    if (ex.InnerException != null)
                    {
                        Error = "There was a network communication problem. " + ex.InnerException.Message;
                    }
                }
                catch (Exception ex)
                {
                    Error = "There was a network communication problem. " + ex.Message;
                    if (ex.InnerException != null)
                    {
                        Error = "There was a network communication problem. " + ex.InnerException.Message;
                    }
                }
            }
            while (!result && retryAttempts <= networkCommunicationSettings.CheckNetworkCommunicationRetries);

            return result;
        }

        /// <summary>
        /// Stops two services together and verifies both stay stopped. Each pass tries to stop
        /// whichever is not yet stopped, refreshes both, and marks a service as not stopped again
        /// if its refreshed state is anything but Stopped. Passes are spaced
        /// DelayBetweenServiceStopRetriesSeconds apart, for at most MaxServiceStopRetries passes;
        /// with a limit of 0 the loop never runs and the call fails.
        /// </summary>
        public async Task<bool> StopServicesWithVerification(SMIWindowsService smiServiceA, SMIWindowsService smiServiceB)
        {
            var serviceA = new ServiceController(smiServiceA.WindowsServiceName);
            var serviceB = new ServiceController(smiServiceB.WindowsServiceName);
            // Counts whole passes of the loop, not stop attempts per service.
            var maxRetries = smiServiceSettings.MaxServiceStopRetries;
            var waitInterval = smiServiceSettings.DelayBetweenServiceStopRetriesSeconds;

            var retryCount = 0;
            var serviceAStopped = false;
            var serviceBStopped = false;
            bool success;

            var state = new DoWorkState
            {
                LogEventType = LogEventType.Information
            };

            // Retry loop
            while (retryCount < maxRetries && (!serviceAStopped || !serviceBStopped))
            {
                // Stop serviceA if not already stopped
                if (!serviceAStopped && serviceA?.Status != ServiceControllerStatus.Stopped)
                {
                    // ServiceController caches Status after the first read until Refresh, so the
                    // check above uses the value cached at the last refresh.
                    try
                    {
                        state.Message = smiServiceA.Name + " service stopping";
                        ToggleServicesEvent.TriggerEvent(state);
                        serviceA?.Stop();
                        // A wait that runs past WaitForServiceTimeoutSeconds throws, leaving the
                        // flag false so the next pass tries again.
                        serviceA?.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(smiServiceSettings.WaitForServiceTimeoutSeconds));
                        serviceAStopped = true;
                        state.Message = smiServiceA.Name + " service stopped";
                    }
                    catch (Exception)
                    {
                        state.Message = smiServiceA.Name + " service failed to stop";
                    }

                    ToggleServicesEvent.TriggerEvent(state);
                }
                else
                {
                    // A service already found stopped is marked done without a stop request.
                    serviceAStopped = true;
                }

                // Stop serviceB if not already stopped
                if (!serviceBStopped && serviceB?.Status != ServiceControllerStatus.Stopped)
                {
                    try
                    {
                        state.Message = smiServiceB.Name + " service stopping";
                        ToggleServicesEvent.TriggerEvent(state);
                        serviceB?.Stop();
                        serviceB?.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(smiServiceSettings.WaitForServiceTimeoutSeconds));
                        serviceBStopped = true;
                        state.Message = smiServiceB.Name + " service stopped";
                    }
                    catch (Exception)
                    {
                        state.Message = smiServiceB.Name + " service failed to stop";
                    }

                    ToggleServicesEvent.TriggerEvent(state);
                }
                else
                {
                    serviceBStopped = true;
                }


                // Re-check the service states
                serviceA?.Refresh();
                // Both controllers are refreshed so the check below sees the current state instead
                // of the cached one.
                serviceB?.Refresh();

                // Fires whenever the refreshed state is not Stopped, including after a stop that
                // failed this pass, and clears the flag so the next pass retries.
                if (serviceA?.Status != ServiceControllerStatus.Stopped)
                {
                    state.Message = smiServiceA.Name + " service was restarted after it was stopped";
                    ToggleServicesEvent.TriggerEvent(state);
                    serviceAStopped = false;
                }
                if (serviceB?.Status != ServiceControllerStatus.Stopped)
                {
                    state.Message = smiServiceB.Name + " service was restarted after it was stopped";
                    ToggleServicesEvent.TriggerEvent(state);
                    serviceBStopped = false;
                }

                // If both services are stopped, exit the loop
                if (serviceAStopped && serviceBStopped)
                    break;

                // Increment retry count and wait before retrying
                retryCount++;
                // Example: with a limit of 3 and 5 seconds, a service that keeps coming back gets
                // three passes with 5 second pauses after each, about 15 seconds plus stop waits,
                // before failing.
                state.Message = $"Retry {retryCount} - wait {waitInterval} seconds before next attempt to stop {smiServiceA.Name} and {smiServiceB.Name} services";
                ToggleServicesEvent.TriggerEvent(state);
                // The controllers are refreshed after this pause so the next pass's Status checks
                // reflect any change during the wait.
                await Task.Delay(TimeSpan.FromSeconds(waitInterval));

                // Refresh the service controllers to confirm their actual state
                serviceA?.Refresh();
                serviceB?.Refresh();
            }

            // Final check after retry loop
            if (!(serviceAStopped && serviceBStopped))
            {
                // Error is only set on failure; success leaves the previous Error text in place.
                success = false;
                state.Message = $"Failed to stop both {smiServiceA.Name} and {smiServiceB.Name} services within the maximum number of retries";
                Error = state.Message;
            }
            else
            {
                success = true;
                state.Message = $"Both {smiServiceA.Name} and {smiServiceB.Name} services stopped";
            }

            ToggleServicesEvent.TriggerEvent(state);
            return success;
        }

        /// <summary>
        /// Looks for a configured driver .sys file under each folder that matches SearchRoot on
        /// SearchDrive. A file it cannot open exclusively is treated as locked. It then finds
        /// kernel drivers whose path contains the file, stops and deletes them with the configured
        /// service-control command, and deletes the file once it opens. It returns true whatever
        /// happens, and file errors are swallowed.
        /// </summary>
        public async Task<bool> CleanupHardwareDriverServices()
        {
            var state = new DoWorkState
            {
                LogEventType = LogEventType.Information
            };

            // get the service control command
            var scCommand = smiServiceSettings.HardwareDriverSysSettings.ServiceControlCommand;
            // Milliseconds to pause after each stop and delete command so the driver can release
            // the file before the next step.
            var sleepMilliseconds = smiServiceSettings.HardwareDriverSysSettings.DriverServiceSleepMilliseconds;

            // get the root folders to search for hardware-dependent sys-files
            var rootFolders = Directory.GetDirectories(smiServiceSettings.HardwareDriverSysSettings.SearchDrive, smiServiceSettings.HardwareDriverSysSettings.SearchRoot);
            // SearchRoot is a search pattern applied to the top level of SearchDrive only;
            // subfolders below those matches are not searched.
            var fileName = smiServiceSettings.HardwareDriverSysSettings.DriverSysFileName;

            state.LogEventType = LogEventType.Information;

            state.Message = "Start scanning for hardware driver files " + fileName + " in " + rootFolders.Length + " folders";
            ToggleServicesEvent.TriggerEvent(state);

            foreach (var root in rootFolders)
            {
                // Each match is joined with HardwareFolder and the file name to give one candidate
                // path per root.
                var searchFolder = Path.Combine(root, smiServiceSettings.HardwareDriverSysSettings.HardwareFolder);

                // Check if the directory exists
                if (Directory.Exists(searchFolder))
                {
                    var filePath = Path.Combine(searchFolder, fileName);
                    // verify the sys file is found in the search folder
                    if (File.Exists(filePath))
                    {
                        state.LogEventType = LogEventType.Information;
                        state.Message = "Checking " + filePath;
                        ToggleServicesEvent.TriggerEvent(state);

                        var isLocked = false;
                        FileStream? stream = null;

                        try
                        {
                            // An exclusive read-write open only succeeds when no other handle
                            // holds the file; access-denied and other errors are treated as locked
                            // too.
                            stream = File.Open(filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None);

                            state.LogEventType = LogEventType.Information;
                            state.Message = "Driver sys file is not locked " + filePath;
                            ToggleServicesEvent.TriggerEvent(state);
                        }
                        catch
                        {
                            // The file is locked by another process
                            isLocked = true;

                            state.LogEventType = LogEventType.Information;
                            state.Message = "Driver sys file is locked " + filePath;
                            ToggleServicesEvent.TriggerEvent(state);
                        }
                        finally
                        {
                            // Closes the probe handle at once so the delete below and later checks
                            // are not blocked by this method's own handle.
                            stream?.Close();
                        }

                        if (isLocked)
                        {
                            // WMI lists all kernel drivers. A case-insensitive containment test on
                            // PathName, rather than equality, lets a path with extra text before
                            // or after it still match.
                            var drivers = new System.Management.ManagementObjectSearcher("SELECT Name, DisplayName, PathName FROM Win32_SystemDriver").Get().Cast<System.Management.ManagementObject>()
                                .Where(d => d["PathName"] != null && d["PathName"].ToString().IndexOf(filePath, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
                            if (drivers != null)
                            {
                                foreach (var driver in drivers)
                                {
                                    if (driver != null)
                                    {
                                        // Name is the driver's service name, which is what sc stop
                                        // and sc delete take.
                                        var driverName = driver["Name"].ToString();
                                        string? displayName = driver["DisplayName"].ToString();

                                        state.LogEventType = LogEventType.Information;
                                        state.Message = "Kernel driver detected: " + driverName;
                                        ToggleServicesEvent.TriggerEvent(state);

                                        state.LogEventType = LogEventType.Information;
                                        state.Message = "Stop driver service " + driverName;
                                        ToggleServicesEvent.TriggerEvent(state);

                                        // When RunServiceControl is off, the stop and delete steps
                                        // are only logged, which allows a dry run; RunCommand
                                        // results are ignored here, though failures still set
                                        // Error.
                                        if (smiServiceSettings.HardwareDriverSysSettings.RunServiceControl)
                                        {
                                            this.RunCommand(scCommand, $"stop \"{driverName}\"");
                                        }

                                        // The pause runs even when no command was sent.
                                        await Task.Delay(sleepMilliseconds);

                                        state.LogEventType = LogEventType.Information;
                                        state.Message = "Delete driver service " + driverName;
                                        ToggleServicesEvent.TriggerEvent(state);

                                        if (smiServiceSettings.HardwareDriverSysSettings.RunServiceControl)
                                        {
                                            this.RunCommand(scCommand, $"delete \"{driverName}\"");
                                        }

                                        await Task.Delay(sleepMilliseconds);

                                        var stillLocked = false;
                                        try
                                        {
                                            // Second exclusive-open probe, closed at once by the
                                            // using block, to see whether removing the driver
                                            // freed the file.
                                            using (File.Open(filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                                            {
                                            }
                                        }
                                        catch
                                        {
                                            stillLocked = true;
                                        }

                                        // This test and the delete run once per matching driver,
                                        // so with several drivers the file may be found unlocked
                                        // and deleted after an earlier one.
                                        if (!stillLocked)
                                        {
                                            try
                                            {
                                                // The file may already be gone, if removing the
                                                // driver also deleted it; the else branch reports
                                                // that case instead of treating it as an error.
                                                if (File.Exists(filePath))
                                                {
                                                    // Deletion only happens when DeleteSysFiles is set;
                                                    // otherwise the unlocked file stays with no message.
                                                    if (smiServiceSettings.HardwareDriverSysSettings.DeleteSysFiles)
                                                    {
                                                        state.LogEventType = LogEventType.Success;
                                                        state.Message = "Deleting " + filePath + " because it is now unlocked";
                                                        ToggleServicesEvent.TriggerEvent(state);
                                                        File.Delete(filePath);
                                                    }
                                                }
                                                else
                                                {
                                                    state.LogEventType = LogEventType.Success;
                                                    state.Message = "File " + filePath + " is now unlocked and was automatically deleted";
                                                    ToggleServicesEvent.TriggerEvent(state);
                                                }
                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }
                                        else
                                        {
                                            // Logged at Information level, not as an error, and
                                            // the scan moves on to the next driver and folder.
                                            state.LogEventType = LogEventType.Information;
                                            state.Message = "File " + filePath + " still locked after stopping and deleting driver. Hardware service must be restarted.";
                                            ToggleServicesEvent.TriggerEvent(state);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                state.LogEventType = LogEventType.Information;
                                state.Message = "No matching kernel driver found for file " + filePath;
                                ToggleServicesEvent.TriggerEvent(state);
                            }
                        }
                        else
                        {
                            // An unlocked file is deleted directly when DeleteSysFiles is set,
                            // with no driver lookup.
                            try
                            {
                                if (File.Exists(filePath) && smiServiceSettings.HardwareDriverSysSettings.DeleteSysFiles)
                                {
                                    state.LogEventType = LogEventType.Information;
                                    state.Message = "Deleting " + filePath + " because it is already unlocked";
                                    ToggleServicesEvent.TriggerEvent(state);
                                    File.Delete(filePath);
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
            }

            state.LogEventType = LogEventType.Information;
            state.Message = "End scanning for hardware driver files " + fileName;
            ToggleServicesEvent.TriggerEvent(state);
            // The return value does not report whether any file was deleted or any driver removed;
            // the events are the only record.
            return true;
        }
    }
}
