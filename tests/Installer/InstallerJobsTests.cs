/*
 * Tests drive the installer's window and bootstrapper adapter through InstallerHost, which takes
 * settings overrides and a string describing the instrument's state. Each test starts an upgrade
 * or calls one adapter step, then reads the outcome from install_result.json, the error text on
 * each step's status control, the requests the host records, the service states, and the program
 * log of launched commands. Modal questions and work posted to the window are handled by pumping
 * the window's queue.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CosMxOSSetup.Controls;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using TalviTo.SMI.Common.ServiceAdapters.Models;
using TalviTo.SMI.Install.Bootstrapper.ServiceAdapters;
using TalviTo.SMI.Tools.Install.Bootstrapper;
using Xunit;

namespace TalviTo.Tests.Installer
{
    /// <summary>
    /// Installer tests share one xUnit collection, so they don't run in parallel; they share the
    /// output folder and the update files set up by UpdateFilesPresent.
    /// </summary>
    [Collection("Installer")]
    public class InstallerJobsTests
    {
        private static JObject InstallResult()
        {
            return JObject.Parse(File.ReadAllText(Path.Combine(InstallerHost.OutputFolder, "config", "install_result.json")));
        }

        /// <summary>
        /// Keys are the step labels shown on the form; ToDictionary throws if two status controls
        /// show the same label.
        /// </summary>
        private static Dictionary<string, string> ErrorTexts(MainForm form)
        {
            return InstallerHost.All(form).OfType<StepStatusControl>().ToDictionary(s => s.ProgressText, s => s.ProgressErrorText);
        }

        [Fact]
        public void StartUpgradeChecksTheInstrumentInstallsEachUpdateAndRestartsOnYes()
        {
            InstallerHost.UpdateFilesPresent(true, true);
            using var installer = new InstallerHost();
            using var form = installer.Host.Services.GetRequiredService<MainForm>();
            form.Show();

            // The TLS script succeeds, so the restart question comes (modal, on the window's
            // thread); a timer there answers it Yes.
            bool asked = false;
            // A WinForms timer ticks on the window's thread while the modal question blocks
            // StartUpgrade, so it can find the dialog by title and answer it.
            using var answer = new System.Windows.Forms.Timer { Interval = 50 };
            answer.Tick += (sender, e) =>
            {
                var question = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Restart Required");
                if (question != null)
                {
                    asked = true;
                    // The timer stops before answering, so it can't fire again during the rest of
                    // the upgrade.
                    answer.Stop();
                    // Setting DialogResult on a modal form closes it with that answer.
                    question.DialogResult = DialogResult.Yes;
                }
            };
            answer.Start();
            InstallerHost.StartUpgrade(form);

            Assert.True(asked);

            Assert.True((bool)InstallResult()["Result"]);
            // An empty error text on every step means no step failed.
            Assert.All(ErrorTexts(form).Values, text => Assert.Equal("", text));
            Assert.Contains("GET api/state/run", installer.Services.Requests);
            Assert.Contains("GET api/state/hardware", installer.Services.Requests);
            Assert.Contains("GET api/batches/error", installer.Services.Requests);
            // After the upgrade Identity and Application are running and Hardware is stopped.
            Assert.Equal(new[] { "running", "running", "stopped" }, new[] { "SMI.Identity", "SMI.Application", "SMI.Hardware" }.Select(installer.ServiceState));
            Assert.Equal(2, installer.Services.Requests.Count(r => r == "GET smi-service/health-check"));
            string[] programs = File.ReadAllLines(installer.ProgramLog);
            // Each update file is launched once, in list order, quietly and without its own
            // restart.
            Assert.Equal(InstallerHost.UpdateFiles.Select(f => $"wusa.exe {Path.Combine(InstallerHost.OutputFolder, f)} /quiet /norestart"),
                programs.Where(p => p.StartsWith("wusa.exe")));
            Assert.Contains(programs, p => p.StartsWith("powershell.exe") && p.Contains("ConfigureTls.ps1"));
            // Answering Yes leads to an immediate restart command.
            Assert.Contains("shutdown /r /t 0", programs);
        }

        [Theory]
        [InlineData("DiskSpaceSettings:AlertLowDiskSpacePercent", "1", "", "/ drive does not have sufficient space for upgrade")]
        [InlineData("", "", "appState=Running", "Application service is not idle (Running).")]
        [InlineData("", "", "activeRun=true", "There is an active run in progress.")]
        [InlineData("", "", "hardwareStatus=Busy", "Hardware service is not idle or shutdown, it is Busy.")]
        [InlineData("", "", "activeBatchIds=6f1c0e8e-1b1a-4c55-9d2b-0a8f3f1c9a11", "1 active batch remaining")]
        [InlineData("", "", "errorBatchIds=6f1c0e8e-1b1a-4c55-9d2b-0a8f3f1c9a11", "1 batch in error remaining")]
        public void PreInstallationFailureShowsOnItsStepAndStopsTheUpgrade(string setting, string value, string state, string reason)
        {
            InstallerHost.UpdateFilesPresent(true, true);
            var settings = new Dictionary<string, string?>();
            // An empty setting means no override for that row.
            if (setting != "")
            {
                settings[setting] = value;
            }
            using var installer = new InstallerHost(settings, state);
            using var form = installer.Host.Services.GetRequiredService<MainForm>();
            form.Show();

            InstallerHost.StartUpgrade(form);

            // StartsWith lets the message carry further detail after the expected reason.
            Assert.StartsWith(reason, ErrorTexts(form)["PreInstallation"]);
            Assert.False((bool)InstallResult()["Result"]);
            // No wusa.exe launch shows the upgrade stopped before the update steps.
            Assert.DoesNotContain(File.ReadAllLines(installer.ProgramLog), p => p.StartsWith("wusa.exe"));
        }

        [Fact]
        public void PreInstallationGoesOnWhenTheStartedServicesStayUnavailable()
        {
            using var installer = new InstallerHost(null, "healthStatus=Unavailable");

            // PreInstallation is called straight on the adapter, and .Result blocks until it
            // finishes.
            var installResult = installer.Host.Services.GetRequiredService<IBootStrapperAdapter>().PreInstallation("2403H0123").Result;

            // On failure the assertion message shows the adapter's reason.
            Assert.True(installResult.Result, installResult.FailureReason);
            Assert.Equal("running", installer.ServiceState("SMI.Application"));
            // Each of Identity and Application is polled WaitForServiceHealthAttempts (5) times.
            Assert.Equal(2 * 5, installer.Services.Requests.Count(r => r == "GET smi-service/health-check"));
        }

        [Fact]
        public void PreInstallationStopsWhenTheApplicationNeverBecomesIdle()
        {
            // Even with CheckIdleState set to false, a Running application ends PreInstallation
            // with the idle message.
            using var installer = new InstallerHost(new Dictionary<string, string?> { ["PreInstallSettings:CheckIdleState"] = "false" }, "appState=Running");

            var installResult = installer.Host.Services.GetRequiredService<IBootStrapperAdapter>().PreInstallation("2403H0123").Result;

            Assert.False(installResult.Result);
            Assert.Equal("Application service is not idle (Running).", installResult.FailureReason);
        }

        [Fact]
        public void EachUpdateRowShowsItsOwnResult()
        {
            // The first update file is absent and the second present, so only KB5005565 should
            // fail.
            InstallerHost.UpdateFilesPresent(false, true);
            using var installer = new InstallerHost(new Dictionary<string, string?> { ["Quiet"] = "true" });
            using var form = installer.Host.Services.GetRequiredService<MainForm>();
            form.Show();

            // The rows are set from the adapter's thread through the window's queue, pumped here.
            var applyUpdates = installer.Host.Services.GetRequiredService<IBootStrapperAdapter>().ApplyUpdates(null, "prod");
            // ApplyUpdates runs off the window's thread, so RunUntil keeps pumping the window's
            // queue until the task completes.
            InstallerHost.RunUntil(() => applyUpdates.IsCompleted);
            // The row text is posted through the queue and can arrive after the task has finished,
            // so a second wait is needed.
            InstallerHost.RunUntil(() => ErrorTexts(form)["OS update KB5005565"] != "");

            Assert.Equal("Update file not found", ErrorTexts(form)["OS update KB5005565"]);
            Assert.Equal("", ErrorTexts(form)["OS update KB5011487"]);
        }

        [Theory]
        [InlineData(1, false, "Error installing update")]
        [InlineData(5, false, "Access denied. Run as administrator.")]
        [InlineData(87, false, "Invalid parameter passed to wusa.exe.")]
        [InlineData(3010, true, "Update installed successfully. Restart required.")]
        [InlineData(9009, false, "Command not found (wusa.exe).")]
        [InlineData(2359302, true, "Update is already installed. Skipping.")]
        [InlineData(-2145124329, false, "Update is not applicable to this system.")]
        [InlineData(42, false, "Unknown error installing update (42)")]
        public void ExitCodeTableDecidesTheUpdateStep(int exitCode, bool result, string reason)
        {
            using var installer = new InstallerHost(new Dictionary<string, string?>
            {
                ["Quiet"] = "true",
                ["GeneralSettings:UseFakeInstall"] = "true",
                ["GeneralSettings:FakeInstallResult"] = exitCode.ToString(),
            });
            var adapter = installer.Host.Services.GetRequiredService<IBootStrapperAdapter>();
            var states = new List<string>();
            // Only events tied to a step are recorded, which keeps the list to each update's start
            // and end.
            adapter.BootstrapperEvent.EventOccurred += e => { if (e.StepName != null) states.Add(e.ProgressState.ToString()); };

            var installResult = adapter.ApplyUpdates(null, "prod").Result;

            // Exit codes 3010 and 2359302 count as success; every other code in the table fails
            // with its own message.
            Assert.Equal(result, installResult.Result);
            Assert.Equal(reason, installResult.FailureReason);
            string end = result ? "Completed" : "Error";
            // Two update steps, each reporting Started and then the same end state.
            Assert.Equal(new[] { "Started", end, "Started", end }, states);
        }

        [Fact]
        public void QuietModeInstallsWhenShownAndClosesOnSuccess()
        {
            InstallerHost.UpdateFilesPresent(true, true);
            using var installer = new InstallerHost(new Dictionary<string, string?> { ["Quiet"] = "true" });
            var form = installer.Host.Services.GetRequiredService<MainForm>();

            // In quiet mode showing the form starts the install by itself.
            form.Show();
            // The wait ends when the form closes or hides after success.
            InstallerHost.RunUntil(() => form.IsDisposed || !form.Visible);

            Assert.True((bool)InstallResult()["Result"]);
            // Quiet mode must not launch a restart.
            Assert.DoesNotContain(File.ReadAllLines(installer.ProgramLog), p => p.StartsWith("shutdown"));
        }

        [Fact]
        public void CloseBrowserClearsTheProfileCaches()
        {
            // A unique temporary folder stands in for the user profiles root.
            string profiles = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            string profile = Path.Combine(profiles, "user1", "Chrome", "Default");
            Directory.CreateDirectory(Path.Combine(profile, "Cache"));
            Directory.CreateDirectory(Path.Combine(profile, "Network", "Cookies"));
            Directory.CreateDirectory(Path.Combine(profile, "Bookmarks"));
            using var installer = new InstallerHost(new Dictionary<string, string?>
            {
                ["PreInstallSettings:ClearBrowserCache"] = "true",
                ["ChromeSettings:UserProfilePath"] = profiles,
                ["ChromeSettings:UserRelativeDefaultPath"] = Path.Combine("Chrome", "Default"),
            });

            var installResult = installer.Host.Services.GetRequiredService<IBootStrapperAdapter>().CloseBrowser().Result;

            Assert.True(installResult.Result);
            // Cache is removed, Network is kept, and Bookmarks is left alone.
            Assert.Equal(new[] { "Bookmarks", "Network" }, Directory.GetDirectories(profile).Select(Path.GetFileName).OrderBy(d => d));
            // Network survives only as an empty folder once its Cookies folder is cleared.
            Assert.Empty(Directory.GetFileSystemEntries(Path.Combine(profile, "Network")));
            Directory.Delete(profiles, true);
        }

        [Fact]
        public void FakeModeRunsItsStepsWithTheRealBackupsAndChecks()
        {
            string backups = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            // The fake adapter runs with real configuration and database backups written to a
            // temporary folder, with the service-running check turned off.
            using var installer = new InstallerHost(new Dictionary<string, string?>
            {
                ["GeneralSettings:UseFakeBootstrapperAdapter"] = "true",
                ["PreInstallSettings:EnsureServicesRunning"] = "false",
                ["PreInstallSettings:BackupConfigurationDestination"] = backups,
                ["DatabaseSettings:BackupDestination"] = backups,
            });
            using var form = installer.Host.Services.GetRequiredService<MainForm>();
            form.Show();
            // The form lists exactly these three steps, in this order.
            Assert.Equal(new[] { "PreInstallation", "Windows Update", ".Net Update" }, ErrorTexts(form).Keys);

            InstallerHost.StartUpgrade(form);

            Assert.True((bool)InstallResult()["Result"], ErrorTexts(form)["PreInstallation"]);
            // One configuration zip, named with the serial number, is written per run.
            Assert.Single(Directory.GetFiles(backups, "2403H0123_config_*.zip"));
            Assert.Contains("CREATE TABLE", File.ReadAllText(Directory.GetFiles(backups, "*-2403H0123-Database-smi.sql").Single()));
            Assert.Contains("GET api/batches/active", installer.Services.Requests);
            Directory.Delete(backups, true);
        }

        [Fact]
        public void LatestVersionPrintsTheSerialNumbersNextVersionOrFailsWithTheError()
        {
            var output = new StringWriter();
            var error = new StringWriter();
            var console = Console.Out;
            var consoleError = Console.Error;
            // Console output is captured so the printed JSON and error text can be checked; the
            // finally block restores the streams for later tests.
            Console.SetOut(output);
            Console.SetError(error);
            try
            {
                using (var installer = new InstallerHost())
                {
                    // RunLatestVersion is invoked by reflection as a static method returning
                    // Task<int>; 0 means the version was printed.
                    Assert.Equal(0, ((System.Threading.Tasks.Task<int>)InstallerHost.ProgramMethod("RunLatestVersion").Invoke(null, new object[] { installer.Host })).Result);
                }
                // The setup URL points at a loopback port from FreePort, keeping the {0}
                // placeholder the URL format expects, so the lookup fails and the run returns -1.
                using (var installer = new InstallerHost(new Dictionary<string, string?> { ["InstallOnlineSettings:SetupUrl"] = $"http://127.0.0.1:{TestEnvironment.FreePort()}/{{0}}/Setup" }))
                {
                    Assert.Equal(-1, ((System.Threading.Tasks.Task<int>)InstallerHost.ProgramMethod("RunLatestVersion").Invoke(null, new object[] { installer.Host })).Result);
                }
            }
            finally
            {
                Console.SetOut(console);
                Console.SetError(consoleError);
            }

            // Only the first run printed to standard output, so the whole trimmed text parses as
            // one JSON object.
            var version = JObject.Parse(output.ToString().Trim());
            Assert.Equal("1.5.0.0", (string)version["Version"]);
            Assert.Equal("1.1.0", (string)version["SetupVersion"]);
            // The failing run's error output names the file it could not fetch.
            Assert.Contains("setupgroups.json", error.ToString());
        }
    }
}
