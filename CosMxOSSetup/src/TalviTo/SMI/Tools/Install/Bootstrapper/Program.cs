/*
 * Starts the installer bootstrapper. It builds configuration from JSON files and the command line,
 * sets up Serilog with instrument serial and version tags, and builds a dependency-injection host
 * whose adapter choices depend on the settings and the installed CosMx version. Main then reads
 * and logs the instrument settings and takes one of two paths, chosen by the Method setting. For
 * LatestVersion it asks the bootstrapper adapter for the newest software version, writes it as
 * JSON to standard output and sets the process exit code. Otherwise it starts the host and runs
 * MainForm on its own STA thread until the form closes. CreateConfiguration must run before
 * CreateHost, because the host reads the static Configuration and the logger that it sets.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Serilog;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration;
using System;
using System.Net.Http.Headers;
using TalviTo.SMI.Common.Settings;
using TalviTo.SMI.Common.LocalAccessManagement;
using TalviTo.SMI.Install.Bootstrapper.Configuration;
using System.Reflection;
using TalviTo.SMI.Install.Bootstrapper.ServiceAdapters;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Models;
using TalviTo.SMI.Tools.Common.APIVersion;
using System.Diagnostics;
using TalviTo.SMI.Install.Bootstrapper.Models;
using Serilog.Core;
using Newtonsoft.Json;
using TalviTo.SMI.Common.RegistryAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.StateServiceAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.AuthClientAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.ChromePathFinderAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.ChangeSerialNumberAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.WindowsServiceAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.DatabaseAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.TelemetryServiceAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.CgsCesAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.LocalConfigDependencyAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.BatchAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.MigrateAtoMxConnectionAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.DiskSpaceServiceAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.FirmwareUpdateAdapter;
using TalviTo.SMI.Common.ServiceAdapters.GatherLogs;
using TalviTo.SMI.Common.ServiceAdapters.GatherLogs.Configuration;
using TalviTo.SMI.Common.ProcessManager;
using TalviTo.SMI.Common.AtoMxAccessManagement;
using TalviTo.SMI.Common.ServiceAdapters.PackageInstall;
using TalviTo.SMI.Common.ServiceAdapters.OnlineInstall;
using TalviTo.SMI.Common.ServiceAdapters.OnlineInstall.Configuration;
using TalviTo.SMI.Common.NetworkManagement;
using System.Threading;
using TalviTo.SMI.Tools.Common.ServiceAdapters.NetworkServiceAdapter;

namespace TalviTo.SMI.Tools.Install.Bootstrapper
{
    /// <summary>
    /// Static entry point whose shared state is the Configuration field and the global Serilog
    /// logger, both set during startup and read by the later steps.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Built once by CreateConfiguration and null before that; holds the merged JSON and
        /// command-line settings that CreateHost binds into the options classes.
        /// </summary>
        public static IConfiguration Configuration;

        [STAThread]
        private static async Task Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Has to come first: it fills Configuration and replaces Log.Logger, so the log line
            // below and every later step write through the configured sinks.
            CreateConfiguration();
            Log.Logger.Information("Configuration created");

            ApplicationConfiguration.Initialize();

            IHost host = CreateHost(Configuration);

            try
            {
                Log.Logger.Information("Host created");

                // Bound in CreateHost from the top-level keys of the configuration, so Method here
                // may come from a JSON file or from a command-line switch.
                var rootSettings = host.Services.GetRequiredService<RootSettings>();
                Log.Logger.Information("Get root settings");

                //read or create
                Log.Logger.Information("Read instrument settings");
                InstrumentSettingsManagement instrumentSettingManagement = new InstrumentSettingsManagement();
                // Read returns null on failure and leaves a reason in Error, which is logged
                // below.
                var instrumentSettings = instrumentSettingManagement.Read();
                if (instrumentSettings == null)
                {
                    Log.Logger.Error("Failed to read instrument settings. " + instrumentSettingManagement.Error);
                    Log.Logger.Information("Constructing default instrument settings");
                    // The fallback only feeds the log output in this method; nothing here writes
                    // it back to disk.
                    instrumentSettings = new InstrumentSettings
                    {
                        AtomxEnvironment = AtoMxEnvironment.Production.ToString(),
                        MachineType = MachineType.Hardware.ToString()
                    };
                }
                JsonSerializerSettings settings = new JsonSerializerSettings();
                settings.Formatting = Formatting.Indented;
                // Null properties are left out, so missing fields do not appear in the logged JSON
                // rather than showing as null.
                settings.NullValueHandling = NullValueHandling.Ignore;
                string jsonString = JsonConvert.SerializeObject(instrumentSettings, settings);
                Log.Logger.Information("Current instrument settings:");
                Log.Logger.Information(jsonString ?? "");

                int exitCode = 0;

                // The comparison ignores case, so "latestversion" or "LATESTVERSION" takes the
                // same path; any other value, including a missing Method, opens the form with exit
                // code 0.
                if (string.Compare(rootSettings.Method, BootstrapperMethodTypes.LatestVersion.ToString(), true) == 0)
                {
                    //short circuit for latest version call
                    exitCode = await RunLatestVersion(host);
                }
                else
                {
                    //runs on the UI thread
                    await RunApplication(host);
                }

                //return exit code
                global::System.Environment.ExitCode = exitCode;
                await Task.Run(() => { return exitCode; }); 
            }
            finally
            {
                // Disposing the host disposes its singletons, including the Serilog provider
                // registered with dispose set to true, which flushes and closes the global logger.
                host?.Dispose();
            }
        }

        private static string GetCosMxVersion()
        {
            string versionString = "0.0.0.0";   //failed version

            VersionSettingsManagement versionSettingsManagement = new VersionSettingsManagement();
            // Read returns null when the version settings cannot be loaded; the fallback is then
            // returned, and CreateHost uses it to pick the API adapter.
            var versionSettings = versionSettingsManagement.Read();
            if (versionSettings != null)
            {
                versionString = versionSettings.Version;
            }

            return versionString;
        }
        public static string GetBootstrapperVersion()
        {
            string versionString = "0.0.0.0";   //failed version

            try
            {
                var asm = Assembly.GetEntryAssembly();

                if (asm != null)
                {
                    var fileInfo = (AssemblyFileVersionAttribute?)Attribute.GetCustomAttribute(asm, typeof(AssemblyFileVersionAttribute));

                    if (fileInfo != null)
                    {
                        versionString = fileInfo.Version;
                    }
                }
            }
            catch (Exception)
            {

            }

            return versionString;
        }

        /// <summary>
        /// Prints one line of JSON to standard output so a calling process can read the result, and
        /// returns -1 if anything throws, 0 otherwise.
        /// </summary>
        private static async Task<int> RunLatestVersion(IHost host)
        {
            const int ExitCodeError = -1;

            int exitCode = 0;
            try
            {
                //call the adapter to get the version information
                var adapter = host.Services.GetService<IBootStrapperAdapter>();

                SoftwareVersion? version = await adapter!.GetLatestVersion("");
                if(version == null)
                {
                    // A null result is replaced by a default SoftwareVersion, so the caller
                    // receives an object with default fields rather than the JSON literal null.
                    version = new SoftwareVersion();
                }
                JsonSerializerSettings settings = new JsonSerializerSettings();
                // Formatting.None keeps the JSON on a single line.
                settings.Formatting = Formatting.None;
                string jsonString = JsonConvert.SerializeObject(version, settings);
                Log.Logger.Information(jsonString ?? "");
                Console.WriteLine(jsonString);
            }
            catch(Exception ex)
            {
                Log.Logger.Error(ex, "Failed to get latest version");
                // The error goes to standard error, so on success standard output carries only the
                // JSON.
                Console.Error.WriteLine(ex);
                exitCode = ExitCodeError;
            }

            return exitCode;
        }

        /// <summary>
        /// Keeps the host running for as long as the form is open, then shuts it down.
        /// </summary>
        private static async Task RunApplication(IHost host)
        {
            // Starts the host's hosted services before the form opens, so they run alongside the
            // UI.
            await host.StartAsync();

            var lifetime = host.Services.GetRequiredService<IHostApplicationLifetime>();

            // Windows Forms needs an STA thread, which an async entry point does not provide.
            var uiThread = new Thread(() =>
            {
                using (var scope = host.Services.CreateScope())
                {
                    var services = scope.ServiceProvider;
                    // MainForm is registered as a singleton, so its constructor dependencies come
                    // from the singleton registrations in CreateHost.
                    var frm = services.GetRequiredService<MainForm>();

                    // Runs the message loop until the form closes.
                    Application.Run(frm);
                }
            });
            uiThread.SetApartmentState(ApartmentState.STA);
            uiThread.Start();
            // Blocks here until the message loop ends, which keeps the host alive while the form
            // is open.
            uiThread.Join();

            // Signals shutdown. WaitForShutdownAsync below waits for this signal, so without this
            // call it would not return.
            lifetime.StopApplication();

            await host.WaitForShutdownAsync();
        }

        /// <summary>
        /// this function reads the settings json and creates the Configuration interface to read from file
        /// </summary>
        private static void CreateConfiguration()
        {
            // Sources are added in rising priority: appsettings.json, then the development file
            // when a debugger is attached, then the file under smi_local, then the command line. A
            // later source overrides the same key from an earlier one.
            var appsettingsFileName = "appsettings.json";
            // The true arguments make the file optional and reload it on change, so a missing
            // appsettings.json is not an error.
            IConfigurationBuilder builder = new ConfigurationBuilder()
                .AddJsonFile(appsettingsFileName, true, true);

            if (Debugger.IsAttached)
            {
                builder.AddJsonFile("appsettings.development.json", true, true);
            }

            // When smi_local is set, for example to C:\smi, the file
            // C:\smi\config\CosMxOSSetupSettings.json is layered on top if it exists.
            var smi_local = global::System.Environment.GetEnvironmentVariable("smi_local");
            if (!string.IsNullOrEmpty(smi_local))
            {
                string fileName1 = "";
                fileName1 = System.IO.Path.Combine(smi_local, "config\\CosMxOSSetupSettings.json");

                if (File.Exists(fileName1))
                {
                    builder.AddJsonFile(fileName1, true, true);
                }
            }

            // The command line is added last, so its keys override every JSON file. For example,
            // "--Method LatestVersion" wins over a Method value in appsettings.json. Element 0 is
            // the program's own path, not an argument, so it is skipped.
            builder.AddCommandLine(global::System.Environment.GetCommandLineArgs().Skip(1).ToArray());

            Configuration = builder.Build();

            // Logging is set up as soon as configuration exists, because it reads its sinks and
            // levels from it.
            ConfigureLogging(Configuration);
        }

        /// <summary>
        /// this function reads the settings json and configures the logging object
        /// </summary>
        private static void ConfigureLogging(IConfiguration configuration)
        {
            // Stays empty when the instrument settings cannot be read, so log events then carry an
            // empty SN tag.
            var tag_instrument = "";

            InstrumentSettings? instrumentSettings = new InstrumentSettingsManagement().Read();
            if (instrumentSettings != null)
            {
                tag_instrument = instrumentSettings.InstrumentSN;
            }

            string tag_version = GetBootstrapperVersion();

            // SN and VN are attached to every log event as one structured Tags property.
            var tag = new Dictionary<string, string>
            {
                { "SN", tag_instrument },
                { "VN", tag_version },

            };

            // The UTC timestamp enricher is applied first, then sinks and levels come from the
            // configuration, then log context properties and the Tags dictionary. The third
            // argument, true, destructures the dictionary into key-value pairs.
            Log.Logger = new LoggerConfiguration()
                .Enrich.With(new UtcTimestampEnricher())
                .ReadFrom.Configuration(configuration)
                .Enrich.FromLogContext()
                .Enrich.WithProperty("Tags", tag, true)
                .CreateLogger();
        }


        /// <summary>
        /// reads the settings file to get the dependent services
        /// this function defines all injected dependencies
        /// if there is a new adapter defintion it should be added here
        /// </summary>
        private static IHost CreateHost(IConfiguration configuration)
        {
            IConfigurationSection servicesSettingsSection = configuration.GetSection("SMIServicesSettings");
            IConfigurationSection generalSettingsSection = configuration.GetSection("GeneralSettings");
            IConfigurationSection preInstallSettingsSection = configuration.GetSection("PreInstallSettings");
            IConfigurationSection postInstallSettingsSection = configuration.GetSection("PostInstallSettings");
            IConfigurationSection oidcSettingsSection = configuration.GetSection("OidcSettings");
            IConfigurationSection localConfigSettingsSection = configuration.GetSection("LocalConfigDependencySettings");
            IConfigurationSection healthMonitoringSettingsSection = configuration.GetSection("HealthMonitoringSettings");
            IConfigurationSection connectionSettingsSection = configuration.GetSection("ConnectionSettings");
            IConfigurationSection databaseSettingsSection = configuration.GetSection("DatabaseSettings");
            IConfigurationSection networkCommunicationSettingsSection = configuration.GetSection("NetworkCommunicationSettings");
            IConfigurationSection gatherLogsSettingsSection = configuration.GetSection("GatherLogsSettings");
            IConfigurationSection diskSpaceSettingsSection = configuration.GetSection("DiskSpaceSettings");
            IConfigurationSection networkSettingsSection = configuration.GetSection("NetworkManagementSettings");
            IConfigurationSection chromeSettingsSection = configuration.GetSection("ChromeSettings");
            IConfigurationSection installOnlineSettingsSection = configuration.GetSection("InstallOnlineSettings");

            RootSettings rootSettings = new RootSettings();
            // The service list and general settings are read eagerly here because they decide the
            // registrations below. Later edits to the files do not change which clients or
            // adapters are registered.
            List<SMIWindowsService> windowsServiceList = servicesSettingsSection.GetSection("Services").Get<List<SMIWindowsService>>()!;
            GeneralSettings generalSettings = generalSettingsSection.Get<GeneralSettings>()!;

            // Binds top-level keys such as Method into RootSettings. The same instance is
            // registered as a singleton below, next to the IOptions form from Configure.
            configuration.Bind(rootSettings);

            var builder = new HostBuilder()
            .ConfigureServices((hostContext, services) => //this function combines injections into the entire application 
            {
                // Hands the global logger to the Microsoft logging pipeline; dispose set to true
                // makes the host own it.
                services.AddLogging(configure => configure.AddSerilog(Log.Logger, dispose: true));  //https://github.com/serilog/serilog-extensions-logging

                services.AddSingleton<MainForm>();

                // Registers one named HTTP client per service with CheckHealth set. Consumers get
                // it from IHttpClientFactory by the service Name, with BaseUrl as the base address
                // and the timeout from GeneralSettings; for example, a value of 30 gives a
                // 30-second limit.
                foreach (SMIWindowsService smiService in windowsServiceList)
                {
                    if (smiService.CheckHealth)
                    {
                        services.AddHttpClient(smiService.Name, client =>
                        {
                            client.BaseAddress = new Uri(smiService.BaseUrl);
                            client.Timeout = TimeSpan.FromSeconds(generalSettings.HttpRequestTimeoutSeconds);
                            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                            // These headers are sent with every request made through that named
                            // client.
                            client.DefaultRequestHeaders.Add("client_id", "<client-id>");
                            client.DefaultRequestHeaders.Add("client_secret", "<client-secret>");
                            client.DefaultRequestHeaders.Add("grant_type", "ClientCredentials");
                            client.DefaultRequestHeaders.Add("scope", smiService.ApiScope);
                        });
                    }
                }

                // Configure on a section that is missing leaves those options at their default
                // values instead of failing.
                services.Configure<SMIServicesSettings>(servicesSettingsSection);
                services.Configure<GeneralSettings>(generalSettingsSection);
                services.Configure<PreInstallSettings>(preInstallSettingsSection);
                services.Configure<PostInstallSettings>(postInstallSettingsSection);
                services.Configure<OidcSettings>(oidcSettingsSection);
                services.Configure<LocalConfigDependencySettings>(localConfigSettingsSection);
                services.Configure<TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration.HealthMonitoringSettings>(healthMonitoringSettingsSection);
                services.Configure<ConnectionSettings>(connectionSettingsSection);
                services.Configure<DatabaseSettings>(databaseSettingsSection);
                services.Configure<NetworkCommunicationSettings>(networkCommunicationSettingsSection);
                services.Configure<GatherLogsSettings>(gatherLogsSettingsSection);
                services.Configure<DiskSpaceSettings>(diskSpaceSettingsSection);
                services.Configure<NetworkManagementSettings>(networkSettingsSection);
                // RootSettings is bound from the whole configuration, not from a section, matching
                // the Bind call above.
                services.Configure<RootSettings>(configuration);

                services.Configure<ChromeSettings>(chromeSettingsSection);
                services.Configure<InstallOnlineSettings>(installOnlineSettingsSection);

                services.AddSingleton<RootSettings>(rootSettings);
 
                // The flag lets configuration switch in FakeBootStrapperAdapter for both the
                // LatestVersion path and the form. It is read once at startup.
                if (generalSettings.UseFakeBootstrapperAdapter == true)
                {
                    services.AddSingleton<IBootStrapperAdapter, FakeBootStrapperAdapter>();
                }
                else
                {
                    services.AddSingleton<IBootStrapperAdapter, BootStrapperAdapter>();
                }

                // Every adapter below is a singleton: one instance per host, shared by the form
                // and by the other adapters.
                services.AddSingleton<IRegistryAdapter, RegistryAdapter>();
                services.AddSingleton<ISystemInformation, TalviTo.SMI.Tools.Common.ServiceAdapters.Models.SystemInformation>();
                services.AddSingleton<ILogEventAdapter, LogEventAdapter>();
                services.AddSingleton<IInstrumentSettingsManagement, InstrumentSettingsManagement>();
                services.AddSingleton<IStateServiceAdapter, StateServiceAdapter>();
                services.AddSingleton<IAuthClientAdapter, AuthClientAdapter>();
                services.AddSingleton<IChromePathFinderAdapter, ChromePathFinderAdapter>();
                services.AddSingleton<IGatherLogsAdapter, GatherLogsAdapter>();           
                services.AddSingleton<IChangeSerialNumberAdapter, ChangeSerialNumberAdapter>();
                services.AddSingleton<IWindowsServiceAdapter, WindowsServiceAdapter>();
                services.AddSingleton<IDatabaseAdapter, DatabaseAdapter>();
                services.AddSingleton<IProcessMgr, ProcessMgr>();
                services.AddSingleton<ITelemetryServiceAdapter, TelemetryServiceAdapter>();
                services.AddSingleton<ICosMxServiceAPI, CosMxServiceAPI>();
                services.AddSingleton<IVersionSettingsManagement, VersionSettingsManagement>();
                services.AddSingleton<ISetupGroupsManagement, SetupGroupsManagement>();
                services.AddSingleton<ICgsCesAdapter, CgsCesAdapter>();
                services.AddSingleton<ILocalConfigDependencyAdapter, LocalConfigDependencyAdapter>();
                services.AddSingleton<IBatchAdapter, BatchAdapter>();
                services.AddSingleton<IAtoMxAccessManagement, AtoMxAccessManagement>();
                services.AddSingleton<IMigrateAtoMxConnectionAdapter, MigrateAtoMxConnectionAdapter>();
                services.AddSingleton<IHealthMonitoringSettingsManagement, HealthMonitoringSettingsManagement>();
                services.AddSingleton<IInstallPackageAdapter, InstallPackageAdapter>();
                services.AddSingleton<IZipAdapter, SevenZipAdapter>();
                services.AddSingleton<IEncryptionAdapter, EncryptionAdapter>();
                services.AddSingleton<IDiskSpaceServiceAdapter, DiskSpaceServiceAdapter>();
                services.AddSingleton<IFirmwareUpdateAdapter, FirmwareUpdateAdapter>();
                services.AddSingleton<IInstallOnlineAdapter, InstallOnlineAdapter>();
                services.AddSingleton<IDownloadAdapter, DownloadAdapter>();
                services.AddSingleton<IMicrosoftUpdatesManagement, MicrosoftUpdatesManagement>();
                services.AddSingleton<INetworkServiceAdapter, NetworkServiceAdapter>();


                //Get local settings to setup which API to use
                var localAccessSettings = new LocalAccessManagement().Read();
                // If Read returns null, AddSingleton rejects the null instance and host building
                // fails.
                services.AddSingleton(typeof(LocalAccessSettings), localAccessSettings!);
                services.AddSingleton<ILocalAccessManagement, LocalAccessManagement>();

                var cosmxService = new CosMxServiceAPI(new VersionSettingsManagement());
                var cosmxVersion = GetCosMxVersion();
                var cosmxAPI = cosmxService.GetCosMxAPIVersion(cosmxVersion);
                // Each case registers the adapter and the app-state enum mapping as a matching
                // pair. Any value other than V11, V12 or V13 gets the V14 pair, so V14 and default
                // register the same types.
                switch (cosmxAPI)
                {
                    case CosMxAPIVersion.V11:
                        services.AddSingleton<ICosMxServiceAPIAdapter, CosMxServiceAdapter11>();
                        services.AddSingleton<TalviTo.SMI.Tools.Common.ServiceClients.AppState.IAppStateEnumVersion, TalviTo.SMI.Tools.Common.ServiceClients.AppState.AppStateEnumVersion11>();
                        break;

                    case CosMxAPIVersion.V12:
                        services.AddSingleton<ICosMxServiceAPIAdapter, CosMxServiceAdapter12>();
                        services.AddSingleton<TalviTo.SMI.Tools.Common.ServiceClients.AppState.IAppStateEnumVersion, TalviTo.SMI.Tools.Common.ServiceClients.AppState.AppStateEnumVersion12>();
                        break;

                    case CosMxAPIVersion.V13:
                        services.AddSingleton<ICosMxServiceAPIAdapter, CosMxServiceAdapter13>();
                        services.AddSingleton<TalviTo.SMI.Tools.Common.ServiceClients.AppState.IAppStateEnumVersion, TalviTo.SMI.Tools.Common.ServiceClients.AppState.AppStateEnumVersion13>();
                        break;

                    case CosMxAPIVersion.V14:
                        services.AddSingleton<ICosMxServiceAPIAdapter, CosMxServiceAdapter14>();
                        services.AddSingleton<TalviTo.SMI.Tools.Common.ServiceClients.AppState.IAppStateEnumVersion, TalviTo.SMI.Tools.Common.ServiceClients.AppState.AppStateEnumVersion14>();
                        break;

                    default:
                        services.AddSingleton<ICosMxServiceAPIAdapter, CosMxServiceAdapter14>();
                        services.AddSingleton<TalviTo.SMI.Tools.Common.ServiceClients.AppState.IAppStateEnumVersion, TalviTo.SMI.Tools.Common.ServiceClients.AppState.AppStateEnumVersion14>();
                        break;
                }
            }).Build();

            // The host is built but not started. RunApplication starts it, while the LatestVersion
            // path only resolves the adapter from it.
            return builder;
        }
    }
}
