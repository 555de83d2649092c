using System.IO;
using System.Security.Cryptography;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;
using TalviTo.SMI.Common.ProcessManager;
using TalviTo.SMI.Common.Settings;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration;
using TalviTo.SMI.Tools.Common.ServiceAdapters.FirmwareUpdateAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.FirmwareUpdateAdapter.Models;
using TalviTo.SMI.Tools.Common.ServiceAdapters.WindowsServiceAdapter;
using Xunit;

namespace TalviTo.Tests.SystemAdapters
{
    /// <summary>
    /// Board firmware through the HWTestApp.exe and netsh stand-ins (boards and firewall rules are
    /// files in the state folder). UpdateSMIBoard on hardware first stops the services through the
    /// service control stand-in.
    /// </summary>
    [Collection("SMI folders")]
    public class FirmwareUpdateAdapterTests : SmiFolders
    {
        /// <summary>
        /// The boards report 1.2.0 after a successful update, the same version as in this folder's
        /// name.
        /// </summary>
        private readonly string release;

        public FirmwareUpdateAdapterTests()
        {
            release = Path.Combine(Local, "FWRelease", "SMI_FW_1.2.0");
            Directory.CreateDirectory(release);
            Directory.CreateDirectory(Path.Combine(State, "boards"));
        }

        /// <summary>
        /// Three services keyed by short name, each with a Windows name of "SMI." plus that name;
        /// for example, Hardware becomes SMI.Hardware.
        /// </summary>
        private static readonly SMIServicesSettings Services = new SMIServicesSettings
        {
            Services = new[] { "System", "Telemetry", "Hardware" }.ToDictionary(n => n, n => new SMIWindowsService { Name = n, WindowsServiceName = "SMI." + n })
        };

        /// <summary>
        /// Shared with the firmware adapter, so services installed and started through it in a test
        /// are the ones the update later finds stopped.
        /// </summary>
        private readonly WindowsServiceAdapter windows = new WindowsServiceAdapter(Options.Create(Services), null, Options.Create(new NetworkCommunicationSettings()), null, null);

        /// <summary>
        /// The image directory begins with SMI_HOME, and the checksum test expects
        /// GetDefaultSMIBoardImageLocation to resolve it to Local/FWRelease.
        /// </summary>
        private FirmwareUpdateAdapter Adapter() => new FirmwareUpdateAdapter(NullLogger<FirmwareUpdateAdapter>.Instance, windows, new ProcessMgr(), new InstrumentSettingsManagement(),
            Options.Create(Services),
            Options.Create(new FirmwareUpdateSettings
            {
                SMIBoardUpdateExePath = "HWTestApp.exe",
                SMIBoardFimrwareImageDirectory = "SMI_HOME/FWRelease",
                SMIBoardResetLatency = 10,
                SMIBoardConnectionAttemptRetryLimit = 1
            }));

        /// <summary>
        /// One version per line, so StateLines reads the file back as a single entry, as in the
        /// simulator test.
        /// </summary>
        private void Board(string board, string version) => File.WriteAllText(Path.Combine(State, "boards", board), version + "\n");

        private string Image(string content)
        {
            // The path is always the same, so a second call overwrites the image while an existing
            // smi.md5 keeps the old hash; the altered-image case depends on this.
            string image = Path.Combine(release, "smi.bin");
            File.WriteAllText(image, content);
            return image;
        }

        private void Md5(string image)
        {
            using (var hash = MD5.Create())
            {
                // Writes the digest as uppercase hex with BitConverter's dashes removed, then two
                // spaces and the file name; for example, bytes 0A-1B become 0A1B.
                File.WriteAllText(Path.Combine(release, "smi.md5"), BitConverter.ToString(hash.ComputeHash(File.ReadAllBytes(image))).Replace("-", "") + "  smi.bin\n");
            }
        }

        [Fact]
        public async Task Versions_AreReadFromTheBoards_AndGiveUpAfterTheRetriesWhenNoneAnswers()
        {
            Board("fluidics", "1.1.0");
            Board("optics", "1.2.3");
            var adapter = Adapter();

            var versions = await adapter.GetSMIBoardVersions();
            Assert.Equal("1.1.0", versions.FluidicsVersion.VersionString);
            Assert.Equal("1.2.3", versions.OpticsVersion.VersionString);
            Assert.Null(adapter.Error);

            // With its file removed, the optics board no longer answers; the adapter returns an
            // empty version for it and sets the retry error instead of throwing.
            File.Delete(Path.Combine(State, "boards", "optics"));
            versions = await adapter.GetSMIBoardVersions();
            Assert.True(versions.OpticsVersion.IsEmpty);
            Assert.Equal("GetVersions retry limit exceeded.", adapter.Error);
        }

        [Fact]
        public async Task ImageChecksum_MustMatchTheMd5FileBesideIt()
        {
            var adapter = Adapter();
            Assert.Equal(Path.Combine(Local, "FWRelease"), adapter.GetDefaultSMIBoardImageLocation());
            string image = Image("firmware image");
            // Without smi.md5 beside the image, validation fails and names the missing checksum
            // file.
            Assert.False(await adapter.ValidateSMIBoardImage(image));
            Assert.Equal("Checksum file not found. Cannot verify checksum.", adapter.Error);

            Md5(image);
            Assert.True(await adapter.ValidateSMIBoardImage(image));

            // The image is rewritten at the same path, so the hash saved earlier no longer matches
            // it.
            Image("firmware image, altered");
            Assert.False(await adapter.ValidateSMIBoardImage(image));
            Assert.Equal("Image checksum invalid.", adapter.Error);
        }

        [Fact]
        public async Task UpdateOnHardware_StopsSystemAndTelemetry_OpensTheFirewallRuleFlashingNeeds_AndFlashesBothBoards()
        {
            // The Hardware machine type takes the real update path, unlike the Simulator setting
            // in the last test.
            new InstrumentSettingsManagement().Write(new InstrumentSettings { MachineType = "Hardware" });
            Board("fluidics", "1.1.0");
            Board("optics", "1.1.0");
            string image = Image("firmware image");
            Md5(image);
            foreach (var service in Services.Services.Values)
            {
                windows.InstallService(service.WindowsServiceName, service.Name, "/opt/s.exe");
            }
            windows.StartService("SMI.System");
            windows.StartService("SMI.Telemetry");
            var adapter = Adapter();

            // Before the update there is no firewall rule, and a forced flash fails with a
            // firewall message; the later call to UpdateControlBoardFirmware leaves the rule
            // present.
            Assert.Equal(FirewallRuleStatus.NotPresent, await adapter.IsFirewallOpenForSMIBoardUpdate());
            Assert.False(await adapter.ForceUpdateSMIBoard(SMIBoardType.SMI_Fluidics, image));
            Assert.Contains("blocked by firewall", adapter.Error);

            Assert.True(await adapter.UpdateControlBoardFirmware());

            Assert.Equal(FirewallRuleStatus.Present, await adapter.IsFirewallOpenForSMIBoardUpdate());
            var versions = await adapter.GetSMIBoardVersions();
            Assert.Equal("1.2.0", versions.FluidicsVersion.VersionString);
            Assert.Equal("1.2.0", versions.OpticsVersion.VersionString);
            // System and Telemetry were started above, and the update leaves both stopped.
            Assert.Contains("state=stopped", StateLines("services/SMI.System"));
            Assert.Contains("state=stopped", StateLines("services/SMI.Telemetry"));
        }

        [Fact]
        public async Task Simulator_BypassesTheUpdate()
        {
            new InstrumentSettingsManagement().Write(new InstrumentSettings { MachineType = "Simulator" });
            Board("fluidics", "1.1.0");
            var adapter = Adapter();
            var messages = new List<string>();
            // The bypass is observed through the event messages rather than the return value,
            // which is true in both cases.
            adapter.FirmwareUpdateEvent.EventOccurred += state => messages.Add(state.Message);

            Assert.True(await adapter.UpdateControlBoardFirmware());

            Assert.Contains("Simulator detected. Bypassing firmware updates.", messages);
            // No firewall rule and the board file still at 1.1.0 show that nothing was flashed.
            Assert.Empty(StateLines("firewall/rules"));
            Assert.Equal(new[] { "1.1.0" }, StateLines("boards/fluidics"));
        }
    }
}
