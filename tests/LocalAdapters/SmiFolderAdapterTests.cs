/*
 * Exercises the adapters that work on files under smi_local and SMI_HOME: distortion-correction
 * archives, tray configurations, the AtoMx connection migration and the serial-number change. Each
 * test gets a new GUID-named root holding separate local and home folders. The constructor sets
 * them through environment variables, and Dispose clears the variables and deletes the root, so no
 * files carry over between tests. These variables are process-wide, so the class shares the "SMI
 * folders" collection with the other classes that set them, and xUnit does not run them in
 * parallel. The serial-number test also puts StubBin first on PATH and points STUB_BIN_STATE at
 * the root, where the per-service state files it reads back appear.
 */
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.Options;
using TalviTo.SMI.Common.AtoMxAccessManagement;
using TalviTo.SMI.Common.Settings;
using TalviTo.SMI.Tools.Common.ServiceAdapters.ChangeSerialNumberAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration;
using TalviTo.SMI.Tools.Common.ServiceAdapters.DatabaseAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.LocalConfigDependencyAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.MigrateAtoMxConnectionAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.WindowsServiceAdapter;
using Xunit;

namespace TalviTo.Tests.LocalAdapters
{
    /// <summary>
    /// Adapters that work on files under a temporary smi_local and SMI_HOME (separate folders here).
    /// </summary>
    [Collection("SMI folders")]
    public class SmiFolderAdapterTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for every test, so each test gets its own GUID root.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private readonly string local;
        private readonly string home;

        public SmiFolderAdapterTests()
        {
            local = Path.Combine(root, "local");
            home = Path.Combine(root, "home");
            // Only local gets a config subfolder up front; home starts empty, so home/config in
            // the tray test has to be created by the adapter.
            Directory.CreateDirectory(Path.Combine(local, "config"));
            Directory.CreateDirectory(home);
            System.Environment.SetEnvironmentVariable("smi_local", local);
            System.Environment.SetEnvironmentVariable("SMI_HOME", home);
            // Used only by the programs in StubBin that the serial-number test puts on PATH; they
            // write service state files under root/services.
            System.Environment.SetEnvironmentVariable("STUB_BIN_STATE", root);
        }

        public void Dispose()
        {
            System.Environment.SetEnvironmentVariable("smi_local", null);
            System.Environment.SetEnvironmentVariable("SMI_HOME", null);
            System.Environment.SetEnvironmentVariable("STUB_BIN_STATE", null);
            // A recursive delete removes everything the adapters wrote, including the SQLite file
            // and the service state files.
            Directory.Delete(root, true);
        }

        /// <summary>
        /// Each file's content is its own name, so every file is non-empty and can be told apart
        /// from the others.
        /// </summary>
        private static void WriteFiles(string folder, params string[] names)
        {
            Directory.CreateDirectory(folder);
            foreach (var name in names)
            {
                File.WriteAllText(Path.Combine(folder, name), name);
            }
        }

        [Fact]
        public async Task DistortionCorrection_NewestCompleteArchiveIsRestored()
        {
            var adapter = new LocalConfigDependencyAdapter(Options.Create(new LocalConfigDependencySettings()));
            // With nothing under local/data yet, neither an in-place correction nor an archive is
            // found; the absent archive comes back as an empty string, not null.
            Assert.False(await adapter.IsDistortionCorrectionInPlace());
            Assert.Equal("", await adapter.LocateArchivedDistortionCorrectionResult());

            string complete = Path.Combine(local, "data", "20240101_MeasureDistortion");
            // This archive holds the result csv and both x and y maps under one prefix, while the
            // 20240102 folder has only a csv.
            WriteFiles(complete, "A_MeasureDistortion_result.csv", "A_xDistortionMap.tif", "A_yDistortionMap.tif");
            string incomplete = Path.Combine(local, "data", "20240102_MeasureDistortion");
            WriteFiles(incomplete, "B_MeasureDistortion_result.csv");
            // Making the complete archive a day older leaves the incomplete one newest, so finding
            // the complete one shows that incomplete archives are skipped rather than the latest
            // simply being taken.
            Directory.SetLastWriteTimeUtc(complete, DateTime.UtcNow.AddDays(-1));

            Assert.Equal(complete, await adapter.LocateArchivedDistortionCorrectionResult());
            // Restoring an incomplete archive directly throws instead of copying a partial set.
            await Assert.ThrowsAsync<InvalidOperationException>(() => adapter.RestoreArchivedDistortionCorrectionResult(incomplete));
            await adapter.RestoreArchivedDistortionCorrectionResult(complete);
            Assert.True(await adapter.IsDistortionCorrectionInPlace());
            // The maps are restored into local/config/Distortion, which is where
            // IsDistortionCorrectionInPlace now finds them.
            Assert.True(File.Exists(Path.Combine(local, "config", "Distortion", "A_xDistortionMap.tif")));
        }

        [Fact]
        public async Task TrayConfigurations_AreSetAside_AndTheScanAreaFileCopiedOnce()
        {
            var adapter = new LocalConfigDependencyAdapter(Options.Create(new LocalConfigDependencySettings()));
            WriteFiles(Path.Combine(local, "TrayConfigurations"), "tray.json");
            // Moves the folder with its contents to TrayConfigurations_old, so the original path
            // no longer exists afterwards.
            await adapter.HandleTrayConfigurations();
            Assert.True(File.Exists(Path.Combine(local, "TrayConfigurations_old", "tray.json")));
            Assert.False(Directory.Exists(Path.Combine(local, "TrayConfigurations")));

            string source = Path.Combine(root, "TraySlideConfiguration_000313mm2_defaults.json");
            // The file keeps its name and goes to home/config/TrayConfigurations, which does not
            // exist before the first call.
            string target = Path.Combine(home, "config", "TrayConfigurations", Path.GetFileName(source));
            File.WriteAllText(source, "new");
            Assert.True(await adapter.HandleTrayScanAreaConfigurationFile(source));
            Assert.Equal("new", File.ReadAllText(target));
            File.WriteAllText(source, "newer");
            // The second call still returns true but does not overwrite an existing target, so the
            // content stays "new".
            Assert.True(await adapter.HandleTrayScanAreaConfigurationFile(source));
            Assert.Equal("new", File.ReadAllText(target));

            // A missing source returns false and leaves a "does not exist" message in Error.
            Assert.False(await adapter.HandleTrayScanAreaConfigurationFile(Path.Combine(root, "absent.json")));
            Assert.Contains("does not exist", adapter.Error);
        }

        [Fact]
        public async Task AtoMxConnection_IsCopiedFromTheIdentityService_UnlessValidSettingsExist()
        {
            string identity = Path.Combine(root, "appSettings.json");
            // Migrate takes Authority and ClientId from the OnboardingSettings section of this
            // file.
            File.WriteAllText(identity, "{ \"OnboardingSettings\": { \"Authority\": \"https://127.0.0.1/id\", \"ClientId\": \"instrument\" } }");
            var adapter = new MigrateAtoMxConnectionAdapter(new AtoMxAccessManagement(),
                Options.Create(new AtoMxConnectionSettings { IdentityAppSettingsPath = identity }));
            // The test relies on this second instance reading and writing the same stored settings
            // as the adapter's, so the assertions see what Migrate persisted.
            var access = new AtoMxAccessManagement();

            Assert.True(await adapter.Migrate());
            Assert.Equal("instrument", access.Read().ClientId);

            // Settings with an empty ClientId count as invalid, so the next Migrate replaces them
            // with the values from the identity file.
            Assert.True(access.Write(new AtoMxAccessManagementSettings { Authority = "https://127.0.0.1/id", ClientId = "" }));
            Assert.True(await adapter.Migrate());
            Assert.Equal("instrument", access.Read().ClientId);

            // Settings with a non-empty ClientId are kept, even though their Authority differs
            // from the identity file's.
            Assert.True(access.Write(new AtoMxAccessManagementSettings { Authority = "https://127.0.0.1/other", ClientId = "kept" }));
            Assert.True(await adapter.Migrate());
            Assert.Equal("kept", access.Read().ClientId);
        }

        [Theory]
        [InlineData("2412HB012", true)]
        public void SerialNumberRule(string serialNumber, bool valid)
        {
            // IsMatch needs neither the service adapter nor the database adapter, so both are
            // passed as null.
            var adapter = new ChangeSerialNumberAdapter(null, null, Options.Create(new ConnectionSettings()));
            Assert.Equal(valid, adapter.IsMatch(serialNumber));
            // Error is expected to be set exactly when a number is rejected.
            Assert.Equal(valid, adapter.Error == null);
        }

        [Fact]
        public async Task SerialNumber_IsChangedInTheSettingsFileAndTheCgsDatabase()
        {
            string connection = $"Data Source={Path.Combine(root, "cgs.db")}";
            using (var db = new SqliteConnection(connection))
            {
                db.Open();
                // Seeds the one-row table whose DeviceSerialNumber the adapter must update; the
                // value goes in as a parameter, not in the SQL text.
                var seed = new SqliteCommand("CREATE TABLE DTAConfiguration (DeviceSerialNumber TEXT); INSERT INTO DTAConfiguration VALUES (@s);", db);
                seed.Parameters.AddWithValue("s", "2401H0001");
                seed.ExecuteNonQuery();
            }
            var services = new SMIServicesSettings
            {
                Services = new Dictionary<string, SMIWindowsService>
                {
                    ["System"] = new SMIWindowsService { Name = "System", WindowsServiceName = "SMI.System" },
                    ["Telemetry"] = new SMIWindowsService { Name = "Telemetry", WindowsServiceName = "SMI.Telemetry" },
                }
            };
            // Installing, starting and stopping here only need the services settings, so the other
            // dependencies are null.
            var windows = new WindowsServiceAdapter(Options.Create(services), null, Options.Create(new NetworkCommunicationSettings()), null, null);
            // Must come before the install and start calls so those commands resolve to the
            // StubBin programs, which record each service's state under STUB_BIN_STATE.
            TestEnvironment.StubBinFirstOnPath();
            foreach (var service in services.Services.Values)
            {
                windows.InstallService(service.WindowsServiceName, service.Name, "/opt/s.exe");
                windows.StartService(service.WindowsServiceName);
            }
            var stopped = new List<string>();
            // Keeps only the stop messages, in the order they occur, for the assertion at the end.
            windows.ToggleServicesEvent.EventOccurred += state => { if (state.Message.EndsWith(" service stopped")) stopped.Add(state.Message); };
            var adapter = new ChangeSerialNumberAdapter(windows,
                new DatabaseAdapter(Options.Create(new DatabaseSettings())), Options.Create(new ConnectionSettings { SqlLiteConnection = connection }));
            // Reads the row straight from the database file, apart from the adapter under test.
            string Row()
            {
                using (var db = new SqliteConnection(connection))
                {
                    db.Open();
                    return (string)new SqliteCommand("SELECT DeviceSerialNumber FROM DTAConfiguration", db).ExecuteScalar();
                }
            }

            var messages = new List<string>();
            adapter.ChangeSerialNumberEvent.EventOccurred += state => messages.Add(state.Message);
            // With no InstrumentSettings.json the update fails, and the reason arrives as an event
            // message.
            Assert.False(await adapter.UpdateSerialNumber("2403H0123"));
            Assert.Contains(messages, m => m.Contains("InstrumentSettings.json does not exist"));

            Assert.True(new InstrumentSettingsManagement().Write(new InstrumentSettings { InstrumentSN = "2401H0001", MachineType = "Hardware" }));
            // This number is rejected, and neither the settings file nor the database row changes.
            Assert.False(await adapter.UpdateSerialNumber("2413H0123"));
            Assert.Equal("2401H0001", new InstrumentSettingsManagement().Read().InstrumentSN);
            Assert.Equal("2401H0001", Row());

            // An accepted number is written to both stores, and other settings such as MachineType
            // are kept.
            Assert.True(await adapter.UpdateSerialNumber("2403H0123"));
            Assert.Equal("2403H0123", new InstrumentSettingsManagement().Read().InstrumentSN);
            Assert.Equal("Hardware", new InstrumentSettingsManagement().Read().MachineType);
            Assert.Equal("2403H0123", Row());
            // Stopped around the database update, and started again.
            Assert.Equal(new[] { "System service stopped", "Telemetry service stopped" }, stopped);
            // Each service's state file shows it running again after the update.
            Assert.All(services.Services.Values, service => Assert.Contains("state=running", File.ReadAllLines(Path.Combine(root, "services", service.WindowsServiceName))));
        }
    }
}
