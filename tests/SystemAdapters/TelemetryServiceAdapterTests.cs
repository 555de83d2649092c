using System.IO;
using Microsoft.Extensions.Options;
using TalviTo.SMI.Common.ProcessManager;
using TalviTo.SMI.Common.Settings;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration;
using TalviTo.SMI.Tools.Common.ServiceAdapters.TelemetryServiceAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.WindowsServiceAdapter;
using Xunit;

namespace TalviTo.Tests.SystemAdapters
{
    /// <summary>
    /// Telemetry opt in/out through the forwarder's command line (splunk.exe stand-in), the
    /// service start type (sc.exe stand-in), the saved HealthMonitoring.json and the service
    /// start/stop at the end (service control stand-in).
    /// </summary>
    [Collection("SMI folders")]
    public class TelemetryServiceAdapterTests : SmiFolders
    {
        private readonly string[] folders;
        private readonly WindowsServiceAdapter windows;

        public TelemetryServiceAdapterTests()
        {
            // Two folders under Local/logs that do not exist yet; after opt-in both must exist.
            folders = new[] { Path.Combine(Local, "logs", "a"), Path.Combine(Local, "logs", "b") };
            var services = new SMIServicesSettings
            {
                Services = new Dictionary<string, SMIWindowsService> { ["Splunk"] = new SMIWindowsService { Name = "Splunk", WindowsServiceName = "SplunkForwarder" } }
            };
            windows = new WindowsServiceAdapter(Options.Create(services), null, Options.Create(new NetworkCommunicationSettings()), null, null);
            // Installed without a start type; the failed opt-in test shows that the service then
            // records start=demand.
            Assert.True(windows.InstallService("SplunkForwarder", "SplunkForwarder", "/opt/forwarder/splunkd.exe"));
        }

        /// <summary>
        /// The forwarder argument is the executable the adapter runs; a name that does not exist
        /// gives the failure case. Each monitor template receives the folder in quotes as {0}.
        /// </summary>
        private TelemetryServiceAdapter Adapter(string forwarder = "splunk.exe") => new TelemetryServiceAdapter(windows, new HealthMonitoringSettingsManagement(), new ProcessMgr(),
            Options.Create(new HealthMonitoringSettings
            {
                TimeOut = 10000,
                SplunkForwarderService = "SplunkForwarder",
                SplunkExe = forwarder,
                SplunkUser = "admin",
                SplunkPwd = "pwd",
                SplunkMonitorFolders = folders.ToList(),
                AddMonitorPathArgs = "add monitor \"{0}\" -auth {1}",
                RemoveMonitorPathArgs = "remove monitor \"{0}\" -auth {1}",
                ListServerArgs = "list deploy-poll -auth {0}"
            }),
            Options.Create(new SMIServicesSettings
            {
                Services = new Dictionary<string, SMIWindowsService> { ["Splunk"] = new SMIWindowsService { Name = "Splunk", WindowsServiceName = "SplunkForwarder" } }
            }));

        /// <summary>
        /// Null when no health monitoring settings have been written yet, which is what the failure
        /// test expects.
        /// </summary>
        private bool? Saved() => new HealthMonitoringSettingsManagement().Read()?.TelemetryEnabled;

        [Fact]
        public async Task OptIn_MonitorsTheFolders_StartsAutomatically_AndSavesEnabled_AlsoWhenRepeated()
        {
            Assert.Equal(0, (await Adapter().TelemetryOptIn()).ExitCode);

            Assert.All(folders, folder => Assert.True(Directory.Exists(folder)));
            // Monitors are recorded in the same order as the folders in the settings list.
            Assert.Equal(folders, StateLines("forwarder/monitors"));
            Assert.Contains("start=auto", StateLines("services/SplunkForwarder"));
            Assert.Contains("state=running", StateLines("services/SplunkForwarder"));
            Assert.True(Saved());

            // Folders monitored already (exit 22, "one already exists") do not stop a second opt-in.
            new HealthMonitoringSettingsManagement().Write(new HealthMonitoring { TelemetryEnabled = false });
            await Adapter().TelemetryOptIn();
            Assert.Equal(folders, StateLines("forwarder/monitors"));
            Assert.True(Saved());
        }

        [Fact]
        public async Task OptOut_RemovesTheFolders_DisablesTheService_AndSavesDisabled_AlsoWhenNothingIsMonitored()
        {
            await Adapter().TelemetryOptIn();

            // A fresh adapter for each call: only the state files and the saved settings carry
            // over from the opt-in.
            Assert.Equal(0, (await Adapter().TelemetryOptOut()).ExitCode);

            Assert.Empty(StateLines("forwarder/monitors"));
            Assert.Contains("start=disabled", StateLines("services/SplunkForwarder"));
            Assert.Contains("state=stopped", StateLines("services/SplunkForwarder"));
            Assert.False(Saved());

            // Folders not monitored (exit 22) do not stop a second opt-out.
            new HealthMonitoringSettingsManagement().Write(new HealthMonitoring { TelemetryEnabled = true });
            // The flag was set to true first, so the false read afterwards comes from this second
            // opt-out.
            await Adapter().TelemetryOptOut();
            Assert.False(Saved());
        }

        [Fact]
        public async Task OptIn_WithoutTheForwarder_FailsAndChangesNothing()
        {
            var result = await Adapter("no-such-forwarder.exe").TelemetryOptIn();

            // The missing forwarder's exit code, 9009, is returned as the result's code, and the
            // output names the failed folder restore.
            Assert.Equal(9009, result.ExitCode);
            Assert.Contains("Failed to restore monitoring folders", result.Output);
            // Nothing is saved and the start type is still demand, so the failure left the
            // settings and the service unchanged.
            Assert.Null(Saved());
            Assert.Contains("start=demand", StateLines("services/SplunkForwarder"));
        }

        [Theory]
        [InlineData("ds.preprod.talvito.example:8089", TelemetryConfigurationType.Preproduction)]
        [InlineData("ds.talvito.example:8089", TelemetryConfigurationType.Production)]
        [InlineData("", TelemetryConfigurationType.None)]
        public async Task Configuration_FollowsTheDeploymentServer(string server, TelemetryConfigurationType expected)
        {
            Directory.CreateDirectory(Path.Combine(State, "forwarder"));
            File.WriteAllText(Path.Combine(State, "forwarder", "deployment-server"), server);

            // Each server text maps to one configuration type, and an empty text gives None.
            Assert.Equal(expected, await Adapter().DetermineTelemetryConfiguration());
        }
    }
}
