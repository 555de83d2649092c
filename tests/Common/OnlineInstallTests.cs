/*
 * Writes the instrument and install settings files straight into the temporary config folder and
 * checks what the settings manager and the online install adapter make of them.
 * InstrumentSettingsManagement.Read returns null and sets Error when the file is missing or
 * malformed. The adapter derives the update type, the next and setup versions, and the Microsoft
 * update list from those files. One test keeps the same adapter across a rewrite of the instrument
 * settings, and the results it expects show that the adapter reads the files on each call.
 */
using System.IO;
using Microsoft.Extensions.Options;
using TalviTo.SMI.Common.ProcessManager;
using TalviTo.SMI.Common.RegistryAdapter;
using TalviTo.SMI.Common.ServiceAdapters.GatherLogs;
using TalviTo.SMI.Common.ServiceAdapters.OnlineInstall;
using TalviTo.SMI.Common.ServiceAdapters.OnlineInstall.Configuration;
using TalviTo.SMI.Common.Settings;
using Xunit;

namespace TalviTo.Tests.Common
{
    /// <summary>
    /// The settings files and the online install that reads them, in a temporary smi_local and
    /// SMI_HOME folder. Tests that set these variables share the "SMI folders" collection so they
    /// do not run at the same time.
    /// </summary>
    [Collection("SMI folders")]
    public class OnlineInstallTests : SmiFolders
    {
        /// <summary>
        /// Folder under Local that holds every settings file these tests use; the tests put the
        /// managers into a known state by writing JSON here.
        /// </summary>
        private readonly string config;

        public OnlineInstallTests()
        {
            config = Path.Combine(Local, "config");
        }

        /// <summary>
        /// Built from fresh managers on each call, with only SkipSyncUpdateFiles changed from the
        /// default install settings.
        /// </summary>
        private static InstallOnlineAdapter Adapter() => new InstallOnlineAdapter(new MicrosoftUpdatesManagement(), new SetupGroupsManagement(),
            new InstrumentSettingsManagement(), new VersionSettingsManagement(), new DownloadAdapter(), new GatherLogsAdapter(), new ProcessMgr(),
            Options.Create(new InstallOnlineSettings { SkipSyncUpdateFiles = true }), new RegistryAdapter());

        [Fact]
        public void InstrumentSettings_WriteRead_AndUnreadableFile()
        {
            var management = new InstrumentSettingsManagement();
            Assert.Null(management.Read());
            Assert.Contains("does not exist", management.Error);

            Assert.True(management.Write(new InstrumentSettings { InstrumentSN = "SN1", UpdateType = "Beta" }));
            Assert.Equal("SN1", new InstrumentSettingsManagement().Read().InstrumentSN);
            // Stored as "Beta" and returned as "beta", so GetUpdateType lower-cases the stored
            // value.
            Assert.Equal("beta", Adapter().GetUpdateType());

            // Malformed JSON makes Read on the same instance return null, with an Error naming the
            // file, instead of throwing.
            File.WriteAllText(Path.Combine(config, "InstrumentSettings.json"), "{ not json");
            Assert.Null(management.Read());
            Assert.Contains("InstrumentSettings.json", management.Error);
        }

        [Fact]
        public async Task NextVersion_IsHighestVersionListingTheSerialNumber()
        {
            new InstrumentSettingsManagement().Write(new InstrumentSettings { InstrumentSN = "SN1" });
            // SN1 is listed by 1.10.0 and 1.9.0, while 2.0.0 is higher but lists only SN2.
            // Expecting 1.10.0 means versions compare numerically, because compared as strings
            // "1.9.0" would sort above "1.10.0".
            File.WriteAllText(Path.Combine(config, "setupgroups.json"), @"[
                { ""Version"": ""1.10.0"", ""SetupVersion"": ""10"", ""SerialNumbers"": [ ""SN1"" ] },
                { ""Version"": ""1.9.0"", ""SetupVersion"": ""9"", ""SerialNumbers"": [ ""SN1"", ""SN2"" ] },
                { ""Version"": ""2.0.0"", ""SetupVersion"": ""20"", ""SerialNumbers"": [ ""SN2"" ] } ]");
            var adapter = Adapter();
            Assert.Equal("1.10.0", await adapter.GetNextVersion());
            Assert.Equal("10", await adapter.GetSetupVersion());

            new InstrumentSettingsManagement().Write(new InstrumentSettings { InstrumentSN = "SN3" });
            // SN3 is in no group, so the same adapter now returns null and names the serial number
            // in Error.
            Assert.Null(await adapter.GetNextVersion());
            Assert.Contains("SN3", adapter.Error);
        }

        [Fact]
        public async Task MicrosoftUpdates_KeepTheFileOrder()
        {
            new InstrumentSettingsManagement().Write(new InstrumentSettings { InstrumentSN = "SN1" });
            File.WriteAllText(Path.Combine(config, "MicrosoftUpdates.json"), @"{ ""Updates"": {
                ""z"": { ""Name"": ""Zeta"", ""Type"": ""RuntimeUpdate"" },
                ""a"": { ""Name"": ""Alpha"", ""Type"": ""OsUpdate"" } } }");
            var adapter = Adapter();
            var updates = await adapter.GetMicrosoftUpdates();
            Assert.True(updates != null, adapter.Error);
            // Names come back as Zeta then Alpha, the order of the file, not sorted by key.
            Assert.Equal(new[] { "Zeta", "Alpha" }, updates.Values.Select(u => u.Name));
            Assert.Equal(MicrosoftUpdateType.RuntimeUpdate, updates["z"].Type);
        }
    }
}
