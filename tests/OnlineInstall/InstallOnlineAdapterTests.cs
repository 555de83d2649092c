using System.IO;
using System.Security.Cryptography;
using InstrumentServices;
using Microsoft.Extensions.Options;
using Microsoft.Win32;
using TalviTo.SMI.Common.ProcessManager;
using TalviTo.SMI.Common.RegistryAdapter;
using TalviTo.SMI.Common.ServiceAdapters.GatherLogs;
using TalviTo.SMI.Common.ServiceAdapters.OnlineInstall;
using TalviTo.SMI.Common.ServiceAdapters.OnlineInstall.Configuration;
using TalviTo.SMI.Common.Settings;
using Xunit;

namespace TalviTo.Tests.OnlineInstall
{
    /// <summary>
    /// The online install against the update server stand-in on 127.0.0.1, with the install
    /// (SMI_HOME) and local folders in a temporary folder, stubs/bin first on PATH (wyupdate.exe,
    /// wmic, wusa.exe) and Mono's file-backed registry under MONO_REGISTRY_PATH.
    /// </summary>
    [Collection("SMI folders")]
    public class InstallOnlineAdapterTests : IDisposable
    {
        /// <summary>
        /// A successful install is expected to set SchUseStrongCrypto to 1 under this key.
        /// </summary>
        private const string DotNetKey = @"SOFTWARE\Microsoft\.NETFramework\v4.0.30319";
        private readonly string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private readonly string home;
        private readonly string served;
        private readonly string stubBin;
        private readonly InstrumentServicesServer server = new InstrumentServicesServer();
        /// <summary>
        /// Chosen once per instance; the unreachable-server test asks for another free port that
        /// has nothing listening on it.
        /// </summary>
        private readonly int port = TestEnvironment.FreePort();

        public InstallOnlineAdapterTests()
        {
            home = Path.Combine(root, "home");
            served = Path.Combine(root, "served");
            string local = Path.Combine(root, "local");
            Directory.CreateDirectory(home);
            Directory.CreateDirectory(served);
            stubBin = TestEnvironment.StubBin;

            System.Environment.SetEnvironmentVariable("SMI_HOME", home);
            System.Environment.SetEnvironmentVariable("smi_local", local);
            TestEnvironment.StubBinFirstOnPath();
            System.Environment.SetEnvironmentVariable("STUB_BIN_LOG", Path.Combine(root, "calls.log"));
            System.Environment.SetEnvironmentVariable("STUB_HOTFIXES", Path.Combine(root, "hotfixes"));
            TestEnvironment.UseTestRegistry();

            // SN1 matches the SerialNumbers list in the setupgroups.json served by ServeVersion2,
            // which selects version 2.0.0.0.
            new InstrumentSettingsManagement().Write(new InstrumentSettings { InstrumentSN = "SN1" });
            File.WriteAllText(Path.Combine(home, "VersionSettings.json"), @"{ ""Version"": ""1.0.0.0"" }");
            server.FilesFolder = served;
            server.Start(port);
        }

        public void Dispose()
        {
            server.Stop();
            foreach (string variable in new[] { "SMI_HOME", "smi_local", "STUB_BIN_LOG", "STUB_HOTFIXES" })
            {
                System.Environment.SetEnvironmentVariable(variable, null);
            }
            Directory.Delete(root, true);
        }

        private static InstallOnlineAdapter Adapter(int port) => new InstallOnlineAdapter(new MicrosoftUpdatesManagement(), new SetupGroupsManagement(),
            new InstrumentSettingsManagement(), new VersionSettingsManagement(), new DownloadAdapter(), new GatherLogsAdapter(), new ProcessMgr(),
            Options.Create(new InstallOnlineSettings
            {
                ServerUrl = $"http://127.0.0.1:{port}",
                SetupUrl = $"http://127.0.0.1:{port}/{{0}}/Setup",
                wyUpdateUrl = $"http://127.0.0.1:{port}/{{0}}/wyUpdate",
                wyUpdateArgs = "-server=\"{0}/{1}/wyUpdate/{2}/{3}\""
            }), new RegistryAdapter());

        private void Serve(string file, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(served, file)));
            File.WriteAllText(Path.Combine(served, file), text);
        }

        /// <summary>
        /// Joining with \n lets a test compare one program's whole log at once or split it to count
        /// calls.
        /// </summary>
        private string Calls(string program) => string.Join("\n", File.ReadAllLines(Path.Combine(root, "calls.log")).Where(l => l.StartsWith(program)));

        /// <summary>Serves version 2.0.0.0 for SN1 and installs the wyupdate.exe stand-in, as the install holds it.</summary>
        private void ServeVersion2()
        {
            Serve("prod/Setup/setupgroups.json", @"[ { ""Version"": ""2.0.0.0"", ""SetupVersion"": ""2"", ""SerialNumbers"": [ ""SN1"" ] } ]");
            Serve("prod/wyUpdate/2.0.0.0/VersionSettings.json", @"{ ""Version"": ""2.0.0.0"" }");
            File.Copy(Path.Combine(stubBin, "wyupdate.exe"), Path.Combine(home, "wyupdate.exe"));
        }

        [Fact]
        public async Task InstallUpdate_SyncsBacksUpAndUpdatesThroughWyUpdate()
        {
            ServeVersion2();
            Serve("prod/wyUpdate/1.0.0.0/client.wyc", "version=1.0.0.0");
            Serve("prod/wyUpdate/2.0.0.0/wyserver.wys", "version=2.0.0.0\nfile=VersionSettings.json");

            var result = await Adapter(port).InstallUpdate(Quiet: true);

            Assert.True(result.Result, result.FailureReason);
            Assert.Equal("2.0.0.0", new VersionSettingsManagement().Read().Version);
            Assert.True(File.Exists(Path.Combine(root, "local", "Backup", "1.0.0.0.zip")));
            Assert.Equal(1, new RegistryAdapter().GetRegistryValue(RegistryHive.LocalMachine, DotNetKey, "SchUseStrongCrypto", RegistryView.Registry64));
            // The logged argument has no quotes around the URL, although wyUpdateArgs contains
            // them.
            Assert.Contains($"-server=http://127.0.0.1:{port}/prod/wyUpdate/2.0.0.0/wyserver.wys /fromservice", Calls("wyupdate.exe"));
        }

        [Fact]
        public async Task InstallUpdate_Fails_OnUnreachableServer_MissingClientFile_AndWyUpdateError()
        {
            // Nothing listens on a fresh free port, so downloading setupgroups.json fails with an
            // exception.
            var result = await Adapter(TestEnvironment.FreePort()).InstallUpdate();
            Assert.False(result.Result);
            Assert.StartsWith("Exception downloading setupgroups.json", result.FailureReason);

            ServeVersion2();
            result = await Adapter(port).InstallUpdate();
            Assert.False(result.Result);
            Assert.Equal("Failed to download client.wyc. (NotFound)", result.FailureReason);

            // No wyserver.wys for 2.0.0.0 on the server: wyupdate exits with its error code.
            Serve("prod/wyUpdate/1.0.0.0/client.wyc", "version=1.0.0.0");
            result = await Adapter(port).InstallUpdate();
            Assert.False(result.Result);
            Assert.StartsWith("Failed update process (ExitCode=1)", result.FailureReason);
            // A failed wyupdate run leaves the installed version at 1.0.0.0.
            Assert.Equal("1.0.0.0", new VersionSettingsManagement().Read().Version);
        }

        [Fact]
        public async Task InstallMicrosoftUpdates_InstallsMissingUpdatesWithValidChecksumThroughWusa()
        {
            byte[] content = { 1, 2, 3, 4 };
            File.WriteAllBytes(Path.Combine(served, "windows-kb5005565-x64.msu"), content);
            File.WriteAllBytes(Path.Combine(served, "windows-kb5006670-x64.msu"), content);
            // The uppercase hex SHA-256 of the four bytes lets KB5005565 pass validation, while
            // KB5006670's "00" makes it fail.
            string sha = BitConverter.ToString(SHA256.Create().ComputeHash(content)).Replace("-", "");
            Serve("prod/Setup/MicrosoftUpdates.json", $@"{{ ""Updates"": {{
                ""KB5005565"": {{ ""Name"": ""Update 1"", ""Version"": ""1"", ""Type"": ""OsUpdate"", ""RuntimeName"": ""KB5005565"",
                    ""Url"": ""http://127.0.0.1:{port}/windows-kb5005565-x64.msu"", ""CheckSumEnforce"": true, ""CheckSumAlgorithm"": ""SHA256"", ""CheckSum"": ""{sha}"" }},
                ""KB5006670"": {{ ""Name"": ""Update 2"", ""Version"": ""1"", ""Type"": ""OsUpdate"", ""RuntimeName"": ""KB5006670"",
                    ""Url"": ""http://127.0.0.1:{port}/windows-kb5006670-x64.msu"", ""CheckSumEnforce"": true, ""CheckSumAlgorithm"": ""SHA256"", ""CheckSum"": ""00"" }} }} }}");
            var adapter = Adapter(port);

            await adapter.InstallMicrosoftUpdates();
            // Only the update that passed validation reaches wusa, and it runs from the file
            // downloaded into home.
            Assert.Equal($"wusa.exe {Path.Combine(home, "windows-kb5005565-x64.msu")} /quiet /norestart", Calls("wusa.exe"));
            Assert.Equal("Failed validating the downloaded update Update 2 1", adapter.Error);

            // The second run finds KB5005565 installed (wmic) and installs nothing.
            await adapter.InstallMicrosoftUpdates();
            // Nothing new reaches wusa on the second run, so the log still holds one line.
            Assert.Single(Calls("wusa.exe").Split('\n'));
            // Four hotfix queries are logged in total across the two runs.
            Assert.Equal(4, Calls("wmic qfe get HotFixID").Split('\n').Length);
        }
    }
}
