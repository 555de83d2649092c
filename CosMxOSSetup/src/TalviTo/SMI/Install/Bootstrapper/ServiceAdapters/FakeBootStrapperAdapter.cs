using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using TalviTo.SMI.Common.Install;
using TalviTo.SMI.Common.ProcessManager.Models;
using TalviTo.SMI.Common.ServiceAdapters.Events;
using TalviTo.SMI.Common.ServiceAdapters.GatherLogs;
using TalviTo.SMI.Common.ServiceAdapters.Models;
using TalviTo.SMI.Common.ServiceAdapters.PackageInstall;
using TalviTo.SMI.Install.Bootstrapper.Configuration;
using TalviTo.SMI.Tools.Common.ServiceAdapters;
using TalviTo.SMI.Tools.Common.ServiceAdapters.BatchAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.ChangeSerialNumberAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.ChromePathFinderAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration;
using TalviTo.SMI.Tools.Common.ServiceAdapters.DatabaseAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.DiskSpaceServiceAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Events;
using TalviTo.SMI.Tools.Common.ServiceAdapters.LocalConfigDependencyAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.MigrateAtoMxConnectionAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Models;
using TalviTo.SMI.Tools.Common.ServiceAdapters.StateServiceAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.TelemetryServiceAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.WindowsServiceAdapter;
using TalviTo.SMI.Tools.Common.ServiceClients.AppState;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace TalviTo.SMI.Install.Bootstrapper.ServiceAdapters;

/// <summary>
/// A bootstrapper adapter that provides bootstrapper adapter methods and executes the requested action instantly.
/// </summary>
public class FakeBootStrapperAdapter
    : IBootStrapperAdapter
{
    #region Private members

    /// <summary>
    /// A logger instance.
    /// </summary>
    private Microsoft.Extensions.Logging.ILogger<FakeBootStrapperAdapter> _logger;

    /// <summary>
    /// An state service adapter instance is used to manage state service client.
    /// </summary>
    private readonly IStateServiceAdapter _stateServiceAdapter;

    /// <summary>
    /// A GatherLogs adapter instance is used to execute GatherLogs methods.
    /// </summary>
    private readonly IGatherLogsAdapter _gatherLogsAdapter;

    /// <summary>
    /// A System Information instance is used to get system information about environment.
    /// </summary>
    private readonly ISystemInformation _systemInformation;

    /// <summary>
    /// A ChangeSerianNumer adapter instance is used to execute ChangeSerianNumber methods.
    /// </summary>
    private readonly IChangeSerialNumberAdapter _changeSerialNumberAdapter;

    /// <summary>
    /// A Telemetry adapter instance is used to execute Telemetry methods.
    /// </summary>
    private readonly ITelemetryServiceAdapter _telemetryServiceAdapter;

    /// <summary>
    /// A Batch adapter instance is used to execute Batch adapter methods.
    /// </summary>
    private readonly IBatchAdapter _batchAdapter;

    /// <summary>
    /// A local config dependency adapter instance is used to execute Local Config Dependencey methods for Trayscanarea.
    /// </summary>
    private readonly ILocalConfigDependencyAdapter _localConfigAdapter;

    /// <summary>
    /// A Window Service adapter instance is used to execute Window Services methods.
    /// </summary>
    private readonly IWindowsServiceAdapter _windowsServiceAdapter;

    /// <summary>
    /// A Database adapter instance is used to execute Database methods.
    /// </summary>
    private readonly IDatabaseAdapter _databaseAdapter;

    /// <summary>
    /// A Migrate AtoMx Connection adapter instance is used to execute Migrate AtoMx Connection methods.
    /// </summary>
    private readonly IMigrateAtoMxConnectionAdapter _migrateAtoMxConnectionAdapter;

    /// <summary>
    /// A Chrome path finder instance to get browser executable file name.
    /// </summary>
    private readonly IChromePathFinderAdapter _chromePathFinderAdapter;

    /// <summary>
    /// An install package adapter instance to execute install package methods.
    /// </summary>
    private readonly IInstallPackageAdapter _installPackageAdapter;

    /// <summary>
    /// A disk space instance to execute disk space adapter.
    /// </summary>
    private readonly IDiskSpaceServiceAdapter _diskSpaceAdapter;

    /// <summary>
    /// A read only AppState client ennum to Write Timestamps.
    /// </summary>
    private readonly IAppStateEnumVersion _appStateEnumVersion;

    /// <summary>
    /// An object which holds the general settings of the install.
    /// </summary>
    private readonly GeneralSettings generalSettings;

    /// <summary>
    /// An object which holds the preinstallation settings.
    /// </summary>
    private readonly PreInstallSettings preInstallSettings;

    /// <summary>
    /// An object which holds the postinstallation settings.
    /// </summary>
    private readonly PostInstallSettings postInstallSettings;

    /// <summary>
    /// An object which holds the database connection settings.
    /// </summary>
    private readonly ConnectionSettings connectionSettings;

    /// <summary>
    /// An object which holds the settings of local config dependency.
    /// </summary>
    private readonly LocalConfigDependencySettings localConfigDependencySettings;

    /// <summary>
    /// An object which holds the settings of disk space.
    /// </summary>
    private readonly DiskSpaceSettings diskSpaceSettings;

    /// <summary>
    /// Windows Service settings to be retrieved.
    /// </summary>
    private SMIWindowsService? _cgsService;

    /// <summary>
    /// Windows Service settings to be retrieved.
    /// </summary>
    private SMIWindowsService? _idsService;

    /// <summary>
    /// Windows Service settings to be retrieved.
    /// </summary>
    private SMIWindowsService? _adsService;

    /// <summary>
    /// Windows Service settings to be retrieved.
    /// </summary>
    private SMIWindowsService? _hdsService;

    /// <summary>
    /// Windows Service settings to be retrieved.
    /// </summary>
    private SMIWindowsService? _postgresService;

    /// <summary>
    /// Windows Service settings to be retrieved.
    /// </summary>
    private SMIWindowsService? _sysService;

    /// <summary>
    /// Windows Service settings to be retrieved.
    /// </summary>
    private SMIWindowsService? _telService;

    /// <summary>
    /// Settings for windows services.
    /// </summary>
    private SMIServicesSettings _servicesSettings;

    #endregion Private members

    /// <summary>
    /// Initializes a new instance of the <see cref="FakeBootStrapperAdapter"/> class.
    /// Constructor that assigns the dependency objects.
    /// </summary>
    /// <param name="logger">A logger instance.</param>
    /// <param name="stateServiceAdapter">An state service adapter instance is used to manage state service client.</param>
    /// <param name="gatherLogsAdapter">A GatherLogs adapter instance is used to execute GatherLogs methods.</param>
    /// <param name="systemInformation">A System Information instance is used to get system information about environment.</param>
    /// <param name="changeSerialNumberAdapter">A ChangeSerianNumer adapter instance is used to execute ChangeSerianNumber methods.</param>
    /// <param name="telemetryServiceAdapter">A Telemetry adapter instance is used to execute Telemetry methods.</param>
    /// <param name="batchAdapter">A Batch adapter instance is used to execute Batch methods.</param>
    /// <param name="localConfigAdapter">A local config dependency adapter instance is used to execute Local Config Dependencey methods for Trayscanarea.</param>
    /// <param name="windowsServiceAdapter">A Window Service adapter instance is used to execute Window Services methods.</param>
    /// <param name="databaseAdapter">A Database adapter instance is used to execute Database methods.</param>
    /// <param name="migrateAtoMxConnectionAdapter">A Migrate AtoMx Connection adapter instance is used to execute Migrate AtoMx Connection methods.</param>
    /// <param name="chromePathFinderAdapter">A Chrome path finder instance to get browser executable file name.</param>
    /// <param name="installPackageAdapter">An install package adapter instance is used to execute install package methods.</param>
    /// <param name="diskSpaceAdapter">A disk space instance to execute disk space adapter.</param>
    /// <param name="appStateEnumVersion">A read only AppState client to Write Timestamps.</param>
    /// <param name="generalSettings">A general settings instance is used to fetch general options.</param>
    /// <param name="preInstallSettings">A preInstall settings instance is used to perform preInstallation steps.</param>
    /// <param name="postInstallSettings">A postInstall settings instance is used to perform postinstallation steps.</param>
    /// <param name="smiServiceSettings">SMI Service settings to fetch all the windows services.</param>
    /// <param name="connectionSettings">Connection settings for SqlLite database to load and create indexes.</param>
    /// <param name="localConfigDependencySettings">Expected file details.</param>
    /// <param name="diskSpaceSettings">Low disk space percentage.</param>
    public FakeBootStrapperAdapter(
        Microsoft.Extensions.Logging.ILogger<FakeBootStrapperAdapter> logger,
        IStateServiceAdapter stateServiceAdapter,
        IGatherLogsAdapter gatherLogsAdapter,
        ISystemInformation systemInformation,
        IChangeSerialNumberAdapter changeSerialNumberAdapter,
        ITelemetryServiceAdapter telemetryServiceAdapter,
        IBatchAdapter batchAdapter,
        ILocalConfigDependencyAdapter localConfigAdapter,
        IWindowsServiceAdapter windowsServiceAdapter,
        IDatabaseAdapter databaseAdapter,
        IMigrateAtoMxConnectionAdapter migrateAtoMxConnectionAdapter,
        IChromePathFinderAdapter chromePathFinderAdapter,
        IInstallPackageAdapter installPackageAdapter,
        IDiskSpaceServiceAdapter diskSpaceAdapter,
        IAppStateEnumVersion appStateEnumVersion,
        IOptions<GeneralSettings> generalSettings,
        IOptions<PreInstallSettings> preInstallSettings,
        IOptions<PostInstallSettings> postInstallSettings,
        IOptions<SMIServicesSettings> smiServiceSettings,
        IOptions<ConnectionSettings> connectionSettings,
        IOptions<LocalConfigDependencySettings> localConfigDependencySettings,
        IOptions<DiskSpaceSettings> diskSpaceSettings)
    {
        _logger = logger;
        _stateServiceAdapter = stateServiceAdapter;
        _gatherLogsAdapter = gatherLogsAdapter;
        _systemInformation = systemInformation;
        _changeSerialNumberAdapter = changeSerialNumberAdapter;
        _telemetryServiceAdapter = telemetryServiceAdapter;
        _batchAdapter = batchAdapter;
        _localConfigAdapter = localConfigAdapter;
        _windowsServiceAdapter = windowsServiceAdapter;
        _databaseAdapter = databaseAdapter;
        _migrateAtoMxConnectionAdapter = migrateAtoMxConnectionAdapter;
        _chromePathFinderAdapter = chromePathFinderAdapter;
        _installPackageAdapter = installPackageAdapter;
        _diskSpaceAdapter = diskSpaceAdapter;
        _appStateEnumVersion = appStateEnumVersion;
        this.generalSettings = generalSettings.Value;
        this.preInstallSettings = preInstallSettings.Value;
        this.postInstallSettings = postInstallSettings.Value;
        this.connectionSettings = connectionSettings.Value;
        this.localConfigDependencySettings = localConfigDependencySettings.Value;
        this.diskSpaceSettings = diskSpaceSettings.Value;
        _servicesSettings = smiServiceSettings.Value;

        // Each service is looked up by its fixed key in the configured Services dictionary. When a
        // key is absent, FirstOrDefault returns a default pair whose Value is null, so the field
        // stays null. Any later step that dereferences that field will throw.
        _cgsService = smiServiceSettings.Value.Services.FirstOrDefault(s => s.Key == "CGS").Value;
        // The "Identity" key is matched by exact, case-sensitive string equality. A differently
        // cased key in configuration leaves this field null.
        _idsService = smiServiceSettings.Value.Services.FirstOrDefault(s => s.Key == "Identity").Value;
        _adsService = smiServiceSettings.Value.Services.FirstOrDefault(s => s.Key == "Application").Value;
        _hdsService = smiServiceSettings.Value.Services.FirstOrDefault(s => s.Key == "Hardware").Value;
        _telService = smiServiceSettings.Value.Services.FirstOrDefault(s => s.Key == "Telemetry").Value;
        _sysService = smiServiceSettings.Value.Services.FirstOrDefault(s => s.Key == "System").Value;
        // Postgres is resolved here because pre-installation starts it by its Windows service name
        // before checking any other service.
        _postgresService = smiServiceSettings.Value.Services.FirstOrDefault(s => s.Key == "Postgres").Value;

        // The event object is created here so that TriggerEvent can be called as soon as
        // construction finishes. Replacing it through the public setter drops any handlers
        // attached to the old instance.
        BootstrapperEvent = new BootstrapperEvent();
    }

    /// Bootstrapper adapter implementation
    /// For Fake Bootstrapper adapter use, most of the action/replies should be instant

    /// <summary>
    /// Gets or sets an error instance received from Bootstrapper service.
    /// </summary>
    public string Error { get; set; }

    /// <summary>
    /// Gets or sets an event instance to perform event actions.
    /// </summary>
    public BootstrapperEvent BootstrapperEvent { get; set; }

    /// <summary>
    /// Triggering the event with dowork state object.
    /// </summary>
    /// <param name="msg">Message to send.</param>
    /// <param name="logEventType">LogEvent type that need to sent.</param>
    public void TriggerEvent(string msg, LogEventType logEventType)
    {
        // Every progress message is wrapped in a DoWorkState, so listeners receive the message
        // text and its severity together.
        var status = new DoWorkState
        {
            LogEventType = logEventType,
            Message = msg,
        };
        BootstrapperEvent.TriggerEvent(status);
    }

    /// <summary>
    /// Performs preinstallation steps
    /// </summary>
    /// <param name="serialNumber">Serial number of the instrument.</param>
    /// <returns>InstallResult instance. It returns Result as true if sucessful else it returns
    /// the reason in Failure reason property.</returns>
    public async Task<InstallResult?> PreInstallation(string serialNumber)
    {
        // The header event is raised before any setting is read. Listeners therefore see the
        // header even when the forced-failure flag returns at once.
        TriggerEvent("Performing pre installation steps", LogEventType.LogHeader);

        _logger.LogInformation($"FakeBootStrapperAdapter PreInstallation requested");

        // With this flag set, every real check is bypassed and a fixed serial-number failure is
        // returned. This path also returns without the closing delay.
        if (generalSettings.UseFakeFailPreInstallation)
        {
            TriggerEvent("Invalid device serial number", LogEventType.FailWarning);
            return new InstallResult
            {
                Result = false,
                FailureReason = "Invalid device serial number"
            };
        }
        else
        {
            // This holds the failure text that is built up by whichever check fails first. Each
            // failing branch returns immediately, so only one reason is ever reported.
            string Message;
            /// Check disk space
            if (preInstallSettings.CheckDiskSpace)
            {
                TriggerEvent("Checking for sufficient disk space", LogEventType.DoWork);

                // Disk space is judged against the configured alert percentage for the install
                // drive. A low result fails the run without raising a FailWarning event, unlike
                // most of the later checks.
                if (_diskSpaceAdapter.IsDiskSpaceLow(preInstallSettings.InstallDrive, diskSpaceSettings.AlertLowDiskSpacePercent))
                {
                    Message = preInstallSettings.InstallDrive + " drive does not have sufficient space for upgrade. Please clear up space and try again.";
                    return new InstallResult
                    {
                        Result = false,
                        FailureReason = Message,
                    };
                }
            }
            else
            {
                TriggerEvent("Skipping disk space check", LogEventType.DoWork);
            }
            /// Check network communication
            if (preInstallSettings.CheckNetworkCommunication)
            {
                TriggerEvent("Confirming network communication", LogEventType.DoWork);

                // The setup URI has to be reachable before anything else touches the services. The
                // adapter's Error text comes first in the reason, followed by fixed advice.
                if (!(await _windowsServiceAdapter.CheckNetworkCommunication(generalSettings.DefaultSetupUri)))
                {
                    Message = _windowsServiceAdapter.Error + " Please check the network connection and try again.";
                    return new InstallResult
                    {
                        Result = false,
                        FailureReason = Message,
                    };
                }
            }
            else
            {
                TriggerEvent("Skipping network communication check", LogEventType.DoWork);
            }

            /// Ensure services are running
            if (preInstallSettings.EnsureServicesRunning)
            {
                /// Ensure postgres is running
                SMIWindowsService? smiService = _postgresService;

                // Postgres is only started here, with no health probe. It is started before the
                // identity and application services, which come after it in this sequence.
                TriggerEvent("Ensuring " + smiService.Name + " service is running and healthy", LogEventType.DoWork);

                if (!_windowsServiceAdapter.StartService(smiService.WindowsServiceName))
                {
                    /// Failed to start postgres service
                    TriggerEvent(_windowsServiceAdapter.Error, LogEventType.FailWarning);

                    return new InstallResult
                    {
                        Result = false,
                        FailureReason = _windowsServiceAdapter.Error
                    };
                }

                TriggerEvent(smiService.Name + " service is running and healthy", LogEventType.DoWork);

                /// Ensure identity service is running
                smiService = _idsService;

                // Identity health is checked before the application service. The first service
                // that fails decides the reported reason.
                if (!await _windowsServiceAdapter.EnsureServiceHealth(smiService))
                {
                    /// Failed to ensure identity service health
                    TriggerEvent(_windowsServiceAdapter.Error, LogEventType.FailWarning);

                    return new InstallResult
                    {
                        Result = false,
                        FailureReason = _windowsServiceAdapter.Error
                    };
                }

                // The application service has to be healthy before its idle state is queried just
                // below. Querying idle state on an unhealthy service would fail for a different
                // reason.
                smiService = _adsService;

                if (!await _windowsServiceAdapter.EnsureServiceHealth(smiService))
                {
                    /// Failed to ensure application service health
                    TriggerEvent(_windowsServiceAdapter.Error, LogEventType.FailWarning);

                    return new InstallResult
                    {
                        Result = false,
                        FailureReason = _windowsServiceAdapter.Error
                    };
                }

                // A busy application service blocks the upgrade. Only the application service, and
                // optionally the hardware service, are checked for idleness.
                if (!(await _stateServiceAdapter.EnsureServiceIdle(smiService)))
                {
                    TriggerEvent(_stateServiceAdapter.Error, LogEventType.FailWarning);

                    return new InstallResult
                    {
                        Result = false,
                        FailureReason = _stateServiceAdapter.Error
                    };
                }
                // The hardware service checks sit inside the services block. They run only when
                // both EnsureServicesRunning and EnsureHardwareServiceRunning are set.
                if (preInstallSettings.EnsureHardwareServiceRunning)
                {
                    smiService = _hdsService;

                    /// Ensure hardware service is running
                    if (!await _windowsServiceAdapter.EnsureServiceHealth(smiService))
                    {
                        /// Failed to ensure hardware service health
                        TriggerEvent(_windowsServiceAdapter.Error, LogEventType.FailWarning);

                        return new InstallResult
                        {
                            Result = false,
                            FailureReason = _windowsServiceAdapter.Error
                        };
                    }

                    if (!(await _stateServiceAdapter.EnsureServiceIdle(smiService)))
                    {
                        TriggerEvent(_stateServiceAdapter.Error, LogEventType.FailWarning);

                        return new InstallResult
                        {
                            Result = false,
                            FailureReason = _stateServiceAdapter.Error
                        };
                    }
                }
            }
            else
            {
                TriggerEvent("Skipping ensure services are running check", LogEventType.DoWork);
            }

            // The instrument idle check is separate from the per-service idle checks. It can
            // include hardware state depending on CheckHardwareIdleState.
            if (preInstallSettings.CheckIdleState)
            {
                /// Ensure instrument is idle
                if (!await _stateServiceAdapter.IsCosMxIdle(preInstallSettings.CheckHardwareIdleState))
                {
                    TriggerEvent(_stateServiceAdapter.Error, LogEventType.FailWarning);

                    return new InstallResult
                    {
                        Result = false,
                        FailureReason = _stateServiceAdapter.Error
                    };
                }
            }
            else
            {
                TriggerEvent("Skipping instrument idle check", LogEventType.DoWork);
            }

            /// Confirm batches
            if (preInstallSettings.BatchCompleteness)
            {
                // Incomplete batches fail the run using the batch adapter's Error. No FailWarning
                // event is raised, and no skip message is sent when this check is turned off.
                if (!await _batchAdapter.AreBatchesComplete())
                {
                    return new InstallResult
                    {
                        Result = false,
                        FailureReason = _batchAdapter.Error
                    };
                }
            }

            /// Backup configuration
            if (preInstallSettings.BackupConfiguration)
            {
                // The configuration backup is keyed by serial number. A failed backup aborts the
                // run before the database backup is tried.
                if (!await _gatherLogsAdapter.BackupConfiguration(preInstallSettings.BackupConfigurationDestination, serialNumber))
                {
                    TriggerEvent(_gatherLogsAdapter.Error, LogEventType.FailWarning);

                    return new InstallResult
                    {
                        Result = false,
                        FailureReason = _gatherLogsAdapter.Error
                    };
                }
            }
            else
            {
                TriggerEvent("Skipping configuration backup step", LogEventType.DoWork);
            }

            /// Backup database
            if (preInstallSettings.BackupDatabase)
            {
                // The database backup comes after the configuration backup. A failure here aborts
                // the run with the database adapter's Error.
                if (!await _databaseAdapter.BackupDatabase(serialNumber))
                {
                    TriggerEvent(_databaseAdapter.Error, LogEventType.FailWarning);

                    return new InstallResult
                    {
                        Result = false,
                        FailureReason = _databaseAdapter.Error
                    };
                }
            }
            else
            {
                TriggerEvent(("Skipping database backup step"), LogEventType.DoWork);
            }

            /// Check environment state
            if (preInstallSettings.CheckEnvironmentState)
            {
                TriggerEvent("Confirming environment is production", LogEventType.DoWork);

                // Both environments are read before either is compared. They have to match
                // ExpectedEnvironment exactly, as strings, to pass.
                var identityEnv = _systemInformation.GetServiceEnviroment("Identity");
                var atomxInstrumentSettingsEnv = _systemInformation.GetAtoMxEnvironment();

                // The identity service environment is checked first. If both are wrong, only the
                // identity mismatch is reported.
                if (identityEnv != preInstallSettings.ExpectedEnvironment)
                {
                    Message = "Invalid CosMx service environment '" + identityEnv + "'";

                    TriggerEvent(Message, LogEventType.FailWarning);

                    return new InstallResult
                    {
                        Result = false,
                        FailureReason = Message
                    };
                }

                if (atomxInstrumentSettingsEnv != preInstallSettings.ExpectedEnvironment)
                {
                    Message = "Invalid AtoMx instrument settings environment '" + atomxInstrumentSettingsEnv + "'";

                    TriggerEvent(Message, LogEventType.FailWarning);

                    return new InstallResult
                    {
                        Result = false,
                        FailureReason = Message
                    };
                }
            }
            else
            {
                TriggerEvent("Skipping confirm environment check", LogEventType.DoWork);
            }

            /// Check device serial number
            if (preInstallSettings.CheckDeviceSerialNumber)
            {
                TriggerEvent("Confirming device serial number", LogEventType.DoWork);

                // The given serial number has to match the device. The mismatch text comes from
                // the adapter's Error.
                if (!_changeSerialNumberAdapter.IsMatch(serialNumber))
                {
                    Message = _changeSerialNumberAdapter.Error;

                    TriggerEvent(Message, LogEventType.FailWarning);

                    return new InstallResult
                    {
                        Result = false,
                        FailureReason = Message
                    };
                }
            }
            else
            {
                TriggerEvent("Skipping device serial number check", LogEventType.DoWork);
            }

            /// Confirm local config dependency
            if (preInstallSettings.CheckLocalConfigDependency)
            {
                // Only a progress message is raised here. No dependency check is performed and
                // nothing can fail.
                TriggerEvent("Confirming local config dependency", LogEventType.DoWork);
            }

            /// Delete previous installs
            if (preInstallSettings.DeletePreviousInstalls)
            {
                TriggerEvent("Delete previous installs", LogEventType.DoWork);

                // Failing to delete previous installs is reported as a warning only.
                // Pre-installation still succeeds.
                if (!await _gatherLogsAdapter.DeletePreviousInstalls())
                {
                    TriggerEvent(_gatherLogsAdapter.Error, LogEventType.FailWarning);
                }
            }
            else
            {
                TriggerEvent("Skipping delete previous installs", LogEventType.DoWork);
            }
        }

        // The configured delay stands in for work duration and is applied only on the success
        // path. A value of 0 returns straight away.
        await Task.Delay(generalSettings.FakeDelayMilliseconds);
        return new InstallResult
        {
            Result = true,
            FailureReason = ""
        };
    }

    /// <summary>
    /// Performs post installation/upgrade steps
    /// </summary>
    /// <param name="serialNumber">Serial number of the instrument.</param>
    /// <param name="enableTelemetry">Whether to enable or disable telemetry.</param>
    /// <returns>InstallResult instance. It returns Result as true if sucessful else it returns
    /// the reason in Failure reason property.</returns>
    public async Task<InstallResult?> PostInstallation(string serialNumber, bool enableTelemetry)
    {
        TriggerEvent("Performing post installation steps", LogEventType.LogHeader);

        _logger.LogInformation($"FakeBootStrapperAdapter PostInstallation requested");

        if (generalSettings.UseFakeFailPostInstallation)
        {
            // The forced post-install failure waits the configured delay first, so the run behaves
            // like a real attempt that took time. It then returns a fixed reason.
            await Task.Delay(generalSettings.FakeDelayMilliseconds);
            TriggerEvent("Failed to upgrade to production splunk server", LogEventType.FailWarning);
            return new InstallResult
            {
                Result = false,
                FailureReason = "Failed to upgrade to production splunk server"
            };
        }

        ///Apply trayscan area configuration file
        if (postInstallSettings.ApplyTrayScanAreaConfigurationFile)
        {
            // The tray scan area file is resolved next to the entry assembly's directory. If there
            // is no entry assembly, GetDirectoryName receives null and the path begins with a
            // backslash.
            var trayScanAreaConfigurationFilePath = Path.GetDirectoryName((Assembly.GetEntryAssembly()?.Location)!) + @"\" + localConfigDependencySettings.TrayScanAreaConfigurationFile;
            // A failure to apply the tray scan area file is only a warning. Post-installation
            // continues.
            if (!(await _localConfigAdapter.HandleTrayScanAreaConfigurationFile(trayScanAreaConfigurationFilePath)))
            {
                TriggerEvent(_localConfigAdapter.Error, LogEventType.FailWarning);
            }
        }

        /// Health monitor opt in/opt out
        if ( postInstallSettings.HealthMonitorOptInOutExecute)
        {
            // These defaults count as success. They are always overwritten by the opt-in or
            // opt-out call below.
            ProcessResult result = new ProcessResult()
            {
                /// Assign dummy output and completed states
                Completed = true,
                ExitCode = 0
            };

            if (enableTelemetry)
            {
                result = await _telemetryServiceAdapter.TelemetryOptIn();
            }
            else
            {
                result = await _telemetryServiceAdapter.TelemetryOptOut();
            }

            // Only a non-zero exit code counts as failure. The process output becomes both the
            // event message and the failure reason.
            if (result.ExitCode != 0)
            {
                TriggerEvent(result.Output, LogEventType.FailWarning);

                return new InstallResult
                {
                    Result = false,
                    FailureReason = result.Output
                };
            }
        }

        /// Migrate AtoMx connection settings
        if (postInstallSettings.AtoMxConnectionSettingsMigrate)
        {
            // A failed migration of the connection settings is a warning only. The remaining steps
            // still run.
            if (!await _migrateAtoMxConnectionAdapter.Migrate())
            {
                TriggerEvent(_migrateAtoMxConnectionAdapter.Error, LogEventType.FailWarning);
            }
        }

        /// Create CGS database indexes
        if (postInstallSettings.CreateCgsDatabaseIndexes)
        {
            TriggerEvent("Stopping CGS service", LogEventType.DoWork);
            // CGS is stopped before its indexes are built so the database is not in use. The stop
            // result is ignored.
            _windowsServiceAdapter.StopService(_cgsService.WindowsServiceName);

            // An index creation failure is only a warning. CGS is restarted either way.
            if (!await _databaseAdapter.CreateCgsIndexes(this.connectionSettings.SqlLiteConnection))
            {
                TriggerEvent(_databaseAdapter.Error, LogEventType.FailWarning);
            }

            TriggerEvent("Starting CGS service", LogEventType.DoWork);
            // The restart runs even if index creation failed, so CGS is not left stopped. The
            // start result is ignored.
            _windowsServiceAdapter.StartService(_cgsService.WindowsServiceName);
        }

        await Task.Delay(generalSettings.FakeDelayMilliseconds);
        return new InstallResult
        {
            Result = true,
            FailureReason = ""
        };
    }

    /// <summary>
    /// Gets latest version.
    /// </summary>
    /// <param name="updateType">Updatetype to find the software version</param>
    /// <returns>Software version instance</returns>
    public Task<SoftwareVersion?> GetLatestVersion(string updateType = "")
    {
        // Both flag branches return the same version. The forced-failure flag only matters when
        // FakeNetworkDisconnected is also set, which throws inside the task and faults the
        // returned Task.
        return Task.Run(() =>
        {
            _logger.LogInformation($"FakeBootStrapperAdapter GetLatestVersion requested");

            if (generalSettings.UseFakeFailGetLatestVersion)
            {
                if (generalSettings.FakeNetworkDisconnected)
                {
                    throw new Exception("No such host is known");
                }

                return new SoftwareVersion()
                {
                    Name = "CosMx",
                    Version = generalSettings.FakeLatestVersion,
                    ReleaseDate = DateTime.UtcNow,
                    Description = "CosMx Instrument Software"
                };
            }
            else
            {
                return new SoftwareVersion()
                {
                    Name = "CosMx",
                    Version = generalSettings.FakeLatestVersion,
                    ReleaseDate = DateTime.UtcNow,
                    Description = "CosMx Instrument Software"
                };
            }
        });
    }

    /// <summary>
    /// Stop CosMx Services
    /// </summary>
    /// <returns>InstallResult instance. It returns Result as true if sucessful else it returns
    /// the reason in Failure reason property.</returns>
    public Task<InstallResult?> StopCosMx()
    {
        return Task.Run(() =>
        {
            TriggerEvent("Stopping CosMx Services", LogEventType.LogHeader);
            // This blocks the pool thread for the fake delay before the stop is attempted or
            // skipped.
            Task.Delay(generalSettings.FakeDelayMilliseconds).Wait();
            InstallResult result = new InstallResult() { Result = true };
            // When UseFakeStopServices is set, no services are touched and success is reported.
            if (!generalSettings.UseFakeStopServices)
            {
                ServiceControl serviceControl = new ServiceControl()
                {
                    Mode = ServiceMode.Stop
                };
                // All CosMx services are stopped through one toggle call. A failure sets the
                // reason but does not raise a FailWarning event.
                result.Result = _windowsServiceAdapter.ToggleCosMxServices(serviceControl);
                if (!result.Result)
                {
                    result.FailureReason = _windowsServiceAdapter.Error;
                }
            }
            return result;
        });
    }

    /// <summary>
    /// Start CosMx Services
    /// </summary>
    /// <returns>InstallResult instance. It returns Result as true if sucessful else it returns
    /// the reason in Failure reason property.</returns>
    public Task<InstallResult?> StartCosMx()
    {
        return Task.Run(() =>
        {
            TriggerEvent("Starting CosMx Services", LogEventType.LogHeader);
            Task.Delay(generalSettings.FakeDelayMilliseconds).Wait();
            InstallResult result = new InstallResult() { Result = true };
            if (!generalSettings.UseFakeStartServices)
            {
                /// Start CosMx services
                ServiceControl serviceControl = new ServiceControl
                {
                    Mode = ServiceMode.Start
                };
                // A start failure is recorded, but the idle checks below still run.
                result.Result = _windowsServiceAdapter.ToggleCosMxServices(serviceControl);
                if (!result.Result)
                {
                    /// Failed to start CosMx services
                    TriggerEvent(_windowsServiceAdapter.Error, LogEventType.FailWarning);
                    result.FailureReason = _windowsServiceAdapter.Error;
                }
                /// Ensure application service is idle
                if (!_stateServiceAdapter.EnsureServiceIdle(_adsService).Result)
                {
                    TriggerEvent(_stateServiceAdapter.Error, LogEventType.FailWarning);

                    result.Result = false;
                    result.FailureReason = _stateServiceAdapter.Error;
                }

                /// Ensure hardware service is idle
                if (!_stateServiceAdapter.EnsureServiceIdle(_hdsService).Result)
                {
                    TriggerEvent(_stateServiceAdapter.Error, LogEventType.FailWarning);

                    result.Result = false;
                    result.FailureReason = _stateServiceAdapter.Error;
                }
            }
            return result;
        });
    }

    /// <summary>
    /// Apply updates
    /// </summary>
    /// <param name="version">Version to be used to apply updates</param>
    /// <param name="updateType">Update type</param>
    /// <param name="localPackageFile">Local package file with update actions</param>
    /// <returns>InstallResult instance. It returns Result as true if sucessful else it returns
    /// the reason in Failure reason property.</returns>
    public Task<InstallResult?> ApplyUpdates(string version, string updateType = "", string localPackageFile = "")
    {
        return Task.Run(() =>
        {
            TriggerEvent("Applying updates", LogEventType.LogHeader);

            // The forced failure reports a network error when FakeNetworkDisconnected is set, and
            // an out-of-disk-space error otherwise. Both cases wait the fake delay first.
            if (generalSettings.UseFakeFailApplyUpdates)
            {
                Task.Delay(generalSettings.FakeDelayMilliseconds).Wait();
                if (generalSettings.FakeNetworkDisconnected)
                {
                    return new InstallResult()
                    {
                        Result = false,
                        FailureReason = "No such host is known. Possible correction is to check network connection and try again.",
                        Timestamp = DateTime.UtcNow,
                    };
                }

                return new InstallResult()
                {
                    Result = false,
                    FailureReason = "Out of disk space",
                    Timestamp = DateTime.UtcNow,
                };
            }

            Task.Delay(generalSettings.FakeDelayMilliseconds).Wait();

            // Local fake mode reports success without extracting anything.
            if (generalSettings.UseFakeLocalApplyUpdates)
            {
                return new InstallResult()
                {
                    Result = true,
                    FailureReason = "",
                    Timestamp = DateTime.UtcNow,
                };
            }

            /// Extract package
            InstallResult result = new InstallResult();

            try
            {
                // Extraction uses the given local package file, which defaults to an empty string.
                // Both a false result and a thrown exception are turned into a failed
                // InstallResult, so this task never faults.
                result.Result = _installPackageAdapter.ExtractPackage(localPackageFile);

                if (!result.Result)
                {
                    result.FailureReason = _installPackageAdapter.Error;
                }
            }
            catch (Exception exception)
            {
                result.Result = false;
                result.FailureReason = exception.Message;
                _logger.LogError(exception, "Exception ApplyUpdates");
            }
            return result;
        });
    }

    /// <summary>
    /// Closes the browser.
    /// </summary>
    /// <returns>InstallResult instance. It returns Result as true if sucessful else it returns
    /// the reason in Failure reason property.</returns>
    public Task<InstallResult?> CloseBrowser()
    {
        return Task.Run(async() =>
        {
            _logger.LogInformation($"FakeBootStrapperAdapter CloseBrowser requested");

            /// Assume happy path. Closing bowser is an optional step
            InstallResult result = new InstallResult() { Result = true };

            // The result of closing Chrome becomes the returned result. The cache is still cleared
            // regardless of that result.
            result.Result = await _chromePathFinderAdapter.CloseChrome(false);

            if (preInstallSettings.ClearBrowserCache)
            {
                // The outcome of clearing the cache is ignored.
                await _chromePathFinderAdapter.ClearChromeCacheAndCookies();
            }

            return result;
        });
    }

    /// <summary>
    /// Open the browser and navigated to cosmx page.
    /// </summary>
    /// <returns>InstallResult instance. It returns Result as true if sucessful else it returns
    /// the reason in Failure reason property.</returns>
    public Task<InstallResult?> OpenBrowser()
    {
        return Task.Run(async () =>
        {
            TriggerEvent("Opening browser", LogEventType.DoWork);
            _logger.LogInformation($"FakeBootStrapperAdapter OpenBrowser requested");

            // With LaunchBrowser off, no browser is opened, yet success is still returned.
            if (generalSettings.LaunchBrowser)
            {
                /// Open chrome
                await _chromePathFinderAdapter.OpenChrome(generalSettings.CosMxUrl);
            }

            return new InstallResult { Result = true };
        });
    }

    /// <summary>
    /// A dummy method to fake bootstrapper header steps.
    /// </summary>
    /// <returns>String array of steps.</returns>
    public string[] GetStepNames()
    {
        // This returns a fixed list of two step names, independent of settings.
        return new string[]
        {
            "Windows Update",".Net Update"
        };
    }
}
