/*
 * Builds one isolated instrument environment per test and hands out adapters wired to it. Each
 * factory call creates new dependencies: State builds its own Auth, and Batch builds its own Auth
 * and State. Dispose reverses the setup: it stops the server, clears SMI_HOME and deletes the home
 * folder. An instance must be disposed before another one sets SMI_HOME.
 */
using System.IO;
using InstrumentServices;
using Microsoft.Extensions.Options;
using TalviTo.SMI.Common.Settings;
using TalviTo.SMI.Tools.Common.APIVersion;
using TalviTo.SMI.Tools.Common.ServiceAdapters.AuthClientAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.BatchAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.CgsCesAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.ChromePathFinderAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration;
using TalviTo.SMI.Tools.Common.ServiceAdapters.DatabaseAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.StateServiceAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.WindowsServiceAdapter;
using TalviTo.SMI.Tools.Common.ServiceClients.AppState;

namespace TalviTo.Tests.ServiceAdapters
{
    /// <summary>
    /// The instrument services stand-in on a free port of 127.0.0.1, with the Application, Hardware and CGS
    /// services pointed at it, an install root (SMI_HOME) holding the instrument software version, and the
    /// adapters built as the program's container builds them.
    /// </summary>
    public sealed class StandIn : IDisposable
    {
        public InstrumentServicesServer Server { get; } = new InstrumentServicesServer();
        /// <summary>
        /// Property initializers run before the constructor body, so BaseUrl and Server.Start both
        /// see this port.
        /// </summary>
        public int Port { get; } = TestEnvironment.FreePort();
        public string BaseUrl { get; }
        /// <summary>
        /// A new GUID folder under the temp path gives each instance its own home.
        /// </summary>
        public string Home { get; } = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        public SMIServicesSettings Settings { get; }

        public StandIn(string version = "6.1.201150.0")
        {
            BaseUrl = $"http://127.0.0.1:{Port}/";
            Server.Start(Port);
            Directory.CreateDirectory(Home);
            File.WriteAllText(Path.Combine(Home, "VersionSettings.json"), "{\"Version\":\"" + version + "\"}");
            // SMI_HOME is process-wide, which is why the tests using StandIn share one xUnit
            // collection.
            System.Environment.SetEnvironmentVariable("SMI_HOME", Home);
            Settings = new SMIServicesSettings { Services = new Dictionary<string, SMIWindowsService>() };
            foreach (var (name, scope) in new[] { ("Application", "api.ads"), ("Hardware", "api.hds"), ("CGS", "api.cgs") })
            {
                // All three services share BaseUrl and differ only in ApiScope, so the one server
                // answers all of them.
                Settings.Services[name] = new SMIWindowsService { Name = name, BaseUrl = BaseUrl, ApiScope = scope, AssumeRunning = true };
            }
        }

        /// <summary>
        /// With no OidcSettings the adapter gets defaults. Chrome may be null for tests that never
        /// open a browser.
        /// </summary>
        public AuthClientAdapter Auth(OidcSettings oidc = null, IChromePathFinderAdapter chrome = null) =>
            new AuthClientAdapter(Options.Create(oidc ?? new OidcSettings()), chrome, new CosMxServiceAdapter14());

        /// <summary>
        /// The database and Windows service adapters default to null; the connection settings
        /// default to new ones.
        /// </summary>
        public StateServiceAdapter State(ConnectionSettings connection = null, IDatabaseAdapter database = null, IWindowsServiceAdapter windows = null) =>
            new StateServiceAdapter(Options.Create(connection ?? new ConnectionSettings()), Options.Create(Settings),
            new CosMxServiceAdapter14(), Auth(), new AppStateEnumVersion14(), new CosMxServiceAPI(new VersionSettingsManagement()), database, windows);

        public BatchAdapter Batch(BatchSettings batchSettings = null) => new BatchAdapter(Options.Create(Settings), new CosMxServiceAdapter14(),
            Auth(), new AppStateEnumVersion14(), Options.Create(batchSettings ?? new BatchSettings()), State());

        public CgsCesAdapter Cgs() => new CgsCesAdapter(Options.Create(Settings), new CosMxServiceAPI(new VersionSettingsManagement()),
            new CosMxServiceAdapter14(), Auth(), new VersionSettingsManagement());

        /// <summary>
        /// The server is stopped before Home is deleted. The recursive delete also removes batch
        /// lists and scan files that tests wrote there.
        /// </summary>
        public void Dispose()
        {
            Server.Stop();
            System.Environment.SetEnvironmentVariable("SMI_HOME", null);
            Directory.Delete(Home, true);
        }
    }
}
