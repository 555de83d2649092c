using System.IO;
using Microsoft.Extensions.Options;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Models;
using TalviTo.SMI.Tools.Common.ServiceAdapters.WindowsServiceAdapter;
using Xunit;

namespace TalviTo.Tests.SystemAdapters
{
    /// <summary>
    /// Service install/uninstall, firewall rules and driver file clean-up through the powershell.exe,
    /// sc.exe and netsh.exe stand-ins (their service list and rules are files in the state folder);
    /// starting, stopping and "is installed" through the service control stand-in over that list.
    /// </summary>
    [Collection("SMI folders")]
    public class WindowsServiceAdapterTests : SmiFolders
    {
        /// <summary>
        /// Only the service settings and the network settings are supplied; the remaining arguments
        /// are passed as null.
        /// </summary>
        private static WindowsServiceAdapter Adapter(SMIServicesSettings settings = null) => new WindowsServiceAdapter(
            Options.Create(settings ?? new SMIServicesSettings { Services = new Dictionary<string, SMIWindowsService>() }),
            null, Options.Create(new NetworkCommunicationSettings()), null, null);

        private bool Installed(string name) => File.Exists(Path.Combine(State, "services", name));

        [Fact]
        public void Install_ListsTheServiceWithItsPathAndStartType_Once()
        {
            var adapter = Adapter();

            // The path contains a space and is recorded whole after binpath=;
            // StartupType.Automatic is recorded as start=auto.
            Assert.True(adapter.InstallService("SMI.Application", "SMI Application", "/opt/SMI Services/Application/SMI.Application.exe", StartupType.Automatic));
            var service = StateLines("services/SMI.Application");
            Assert.Contains("binpath=/opt/SMI Services/Application/SMI.Application.exe", service);
            Assert.Contains("start=auto", service);

            // A second install under the same name returns false and leaves an "already exists"
            // message in Error.
            Assert.False(adapter.InstallService("SMI.Application", "SMI Application", "/opt/other.exe"));
            Assert.Contains("already exists", adapter.Error);
        }

        [Fact]
        public void Uninstall_FollowsTheStopOrder_ClearsTheVariables_AndStopsAtTheFirstFailure()
        {
            var services = new Dictionary<string, SMIWindowsService>
            {
                ["Hardware"] = new SMIWindowsService { Name = "Hardware", WindowsServiceName = "SMI.Hardware", StopOrder = 2 },
                ["Application"] = new SMIWindowsService { Name = "Application", WindowsServiceName = "SMI.Application", StopOrder = 1 },
                ["Telemetry"] = new SMIWindowsService { Name = "Telemetry", WindowsServiceName = "SMI.Telemetry", StopOrder = -1 }
            };
            var adapter = Adapter(new SMIServicesSettings { Services = services });
            foreach (var service in services.Values)
            {
                // Each service gets an SMI_<Name> variable so the test can see which ones the
                // uninstall clears.
                System.Environment.SetEnvironmentVariable("SMI_" + service.Name, "Production");
            }
            adapter.InstallService("SMI.Hardware", "SMI.Hardware", "/opt/h.exe");
            adapter.InstallService("SMI.Telemetry", "SMI.Telemetry", "/opt/t.exe");

            // SMI.Application, first to go, is not installed: nothing after it is touched.
            Assert.False(adapter.UninstallCosMxServices());
            // Error carries 1060 from the failed step, and SMI.Hardware, which comes after
            // Application in stop order, is still installed.
            Assert.Contains("1060", adapter.Error);
            Assert.True(Installed("SMI.Hardware"));

            adapter.InstallService("SMI.Application", "SMI.Application", "/opt/a.exe");
            // With Application installed, the pass removes StopOrder 1 and then 2, and skips
            // Telemetry at -1.
            Assert.True(adapter.UninstallCosMxServices());
            Assert.False(Installed("SMI.Application"));
            Assert.False(Installed("SMI.Hardware"));
            Assert.True(Installed("SMI.Telemetry"));
            // Variables are cleared only for the services that were uninstalled; Telemetry's
            // variable is kept.
            Assert.Null(System.Environment.GetEnvironmentVariable("SMI_Application"));
            Assert.Null(System.Environment.GetEnvironmentVariable("SMI_Hardware"));
            Assert.Equal("Production", System.Environment.GetEnvironmentVariable("SMI_Telemetry"));
            // Cleared here because SmiFolders.Dispose resets only smi_local, SMI_HOME and
            // STUB_BIN_STATE.
            System.Environment.SetEnvironmentVariable("SMI_Telemetry", null);
        }

        [Fact]
        public void Toggle_StartsInStartOrder_AndStopsSystemAndTelemetryFirst()
        {
            var services = new Dictionary<string, SMIWindowsService>
            {
                ["Application"] = new SMIWindowsService { Name = "Application", WindowsServiceName = "SMI.Application", StartOrder = 2, StopOrder = 1 },
                ["System"] = new SMIWindowsService { Name = "System", WindowsServiceName = "SMI.System", StartOrder = 1, StopOrder = 2 },
                ["Telemetry"] = new SMIWindowsService { Name = "Telemetry", WindowsServiceName = "SMI.Telemetry", StartOrder = 3, StopOrder = 3 },
                ["Tools"] = new SMIWindowsService { Name = "Tools", WindowsServiceName = "SMI.Tools", StartOrder = -1, StopOrder = 0 }
            };
            var adapter = Adapter(new SMIServicesSettings { Services = services });
            foreach (var service in services.Values)
            {
                adapter.InstallService(service.WindowsServiceName, service.Name, "/opt/s.exe");
            }
            var messages = new List<string>();
            adapter.ToggleServicesEvent.EventOccurred += state => messages.Add(state.Message);
            // Reads each service's state= line in the order the services were added: Application,
            // System, Telemetry, Tools.
            string[] States() => services.Values.Select(s => StateLines("services/" + s.WindowsServiceName).Single(l => l.StartsWith("state="))).ToArray();

            // Start follows StartOrder: System 1, Application 2 and Telemetry 3, while Tools at -1
            // stays stopped.
            Assert.True(adapter.ToggleCosMxServices(new ServiceControl { Mode = ServiceMode.Start }));
            Assert.Equal(new[] { "state=running", "state=running", "state=running", "state=stopped" }, States());
            Assert.True(adapter.ToggleCosMxServices(new ServiceControl { Mode = ServiceMode.Stop }));
            Assert.All(States(), state => Assert.Equal("state=stopped", state));
            // The stop pass handles System and Telemetry first, reported as "service stopped", and
            // then Application by StopOrder. No Tools message passes the filter.
            Assert.Equal(new[] { "Starting service System", "Starting service Application", "Starting service Telemetry", "System service stopped", "Telemetry service stopped", "Stopping service Application" },
                messages.Where(m => m.StartsWith("Starting service") || m.StartsWith("Stopping service") || m.EndsWith(" service stopped")));
        }

        [Fact]
        public void FirewallRule_IsAddedAndDeleted_AndAMissingRuleFails()
        {
            var adapter = Adapter();

            Assert.True(adapter.SetFirewallRule("SMI.Application", "SMI Application", "add", "dir=in action=allow program=/opt/a.exe"));
            Assert.Equal(new[] { "name=SMI Application\tdir=in\taction=allow\tprogram=/opt/a.exe" }, StateLines("firewall/rules"));

            Assert.True(adapter.SetFirewallRule("SMI.Application", "SMI Application", "delete", ""));
            Assert.Empty(StateLines("firewall/rules"));
            Assert.False(adapter.SetFirewallRule("SMI.Application", "SMI Application", "delete", ""));
            Assert.Contains("No rules match", adapter.Error);
        }

        [Fact]
        public async Task DriverFiles_UnderTheMatchingRoots_AreDeletedOnlyWhenAllowed()
        {
            // Two files sit under roots that match Gemini*, and the one under Other must survive.
            string[] files = { Path.Combine(Local, "Gemini", "Hardware", "drv.sys"), Path.Combine(Local, "Gemini2", "Hardware", "drv.sys"), Path.Combine(Local, "Other", "Hardware", "drv.sys") };
            foreach (string file in files)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllText(file, "driver");
            }
            // Only DeleteSysFiles differs between the two runs below.
            SMIServicesSettings Settings(bool delete) => new SMIServicesSettings
            {
                Services = new Dictionary<string, SMIWindowsService>(),
                HardwareDriverSysSettings = new HardwareDriverSysSettings { SearchDrive = Local, SearchRoot = "Gemini*", DriverSysFileName = "drv.sys", DeleteSysFiles = delete }
            };

            // With deletion off, the clean-up still returns true and leaves every file in place.
            Assert.True(await Adapter(Settings(false)).CleanupHardwareDriverServices());
            Assert.All(files, file => Assert.True(File.Exists(file)));

            Assert.True(await Adapter(Settings(true)).CleanupHardwareDriverServices());
            Assert.False(File.Exists(files[0]));
            Assert.False(File.Exists(files[1]));
            Assert.True(File.Exists(files[2]));
        }
    }
}
