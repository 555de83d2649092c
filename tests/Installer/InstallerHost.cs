/*
 * Gives installer tests a ready host. It points the stub programs at a fresh log file and state
 * folder through environment variables, and starts the InstrumentServicesServer on a free port
 * with an optional state. It layers test settings over the shipped appsettings.json, builds the
 * host through the program's own CreateHost, and installs the configured Windows services. Static
 * helpers drive the window, and Dispose removes the log, the state folder and the environment
 * variables again.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using InstrumentServices;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using TalviTo.SMI.Tools.Common.ServiceAdapters.WindowsServiceAdapter;
using TalviTo.SMI.Tools.Install.Bootstrapper;
using Xunit;

namespace TalviTo.Tests.Installer
{
    /// <summary>
    /// The installer tests share the files next to the installer (config folder, update files).
    /// </summary>
    [CollectionDefinition("Installer", DisableParallelization = true)]
    public class InstallerCollection
    {
    }

    /// <summary>
    /// Builds the installer the way its Main does: the program's own CreateHost over the shipped
    /// appsettings.json, pointed at the instrument services stand-in started here, with the
    /// Windows program stand-ins (stubs/bin) first on PATH and the services that appsettings.json
    /// names installed, stopped, in a state folder of its own (STUB_BIN_STATE).
    /// </summary>
    public sealed class InstallerHost : IDisposable
    {
        public static readonly string Root = TestEnvironment.Root;
        public static readonly string OutputFolder = AppContext.BaseDirectory;
        /// <summary>
        /// UpdateFilesPresent pairs its arguments with these names by position.
        /// </summary>
        public static readonly string[] UpdateFiles = { "windows10.0-kb5005565-x64.msu", "windows10.0-kb5011487-x64.msu" };

        public InstrumentServicesServer Services { get; } = new InstrumentServicesServer();
        public IHost Host { get; }
        /// <summary>
        /// Its path goes to the stub programs as STUB_BIN_LOG; the tests read the command lines
        /// logged there.
        /// </summary>
        public string ProgramLog { get; } = Path.GetTempFileName();
        /// <summary>
        /// A new folder under the temp path for each host, removed with its contents in Dispose.
        /// </summary>
        public string State { get; } = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;

        /// <summary>
        /// settings override any value set here. state is a query string such as
        /// appState=Running&amp;activeRun=true for the services server.
        /// </summary>
        public InstallerHost(Dictionary<string, string?>? settings = null, string state = "")
        {
            TestEnvironment.StubBinFirstOnPath();
            Environment.SetEnvironmentVariable("STUB_BIN_LOG", ProgramLog);
            Environment.SetEnvironmentVariable("STUB_BIN_STATE", State);
            // Removing the previous result file means a test only finds one that this run wrote.
            File.Delete(Path.Combine(OutputFolder, "config", "install_result.json"));

            int port = TestEnvironment.FreePort();
            Services.FilesFolder = Path.Combine(Root, "stubs", "InstrumentServices", "files");
            var query = new NameValueCollection();
            // Each '&'-separated pair must contain '='. activeRun=true sets query["activeRun"] to
            // "true", and an empty state sets nothing.
            foreach (var pair in state.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                query[pair.Split('=')[0]] = pair.Split('=')[1];
            }
            Services.SetState(query);
            Services.Start(port);

            var values = new Dictionary<string, string?>
            {
                ["InstallOnlineSettings:SetupUrl"] = $"http://127.0.0.1:{port}/{{0}}/Setup",
                ["SMIServicesSettings:WaitForServiceIdleAttempts"] = "1",
                ["SMIServicesSettings:WaitForServiceIdleDelay"] = "10",
                ["SMIServicesSettings:WaitForServiceHealthDelay"] = "10",
                ["GeneralSettings:FormSettings:ShowUpgradeCompleteDialog"] = "false",
            };
            foreach (var service in new[] { "Identity", "Application", "Hardware" })
            {
                values[$"SMIServicesSettings:Services:{service}:BaseUrl"] = $"http://127.0.0.1:{port}/";
            }
            // Caller settings are copied last, so they replace the defaults above. The in-memory
            // source is added after the JSON file, so its keys win over appsettings.json.
            foreach (var setting in settings ?? new Dictionary<string, string?>())
            {
                values[setting.Key] = setting.Value;
            }
            IConfiguration configuration = new ConfigurationBuilder()
                .AddJsonFile(Path.Combine(OutputFolder, "appsettings.json"))
                .AddInMemoryCollection(values)
                .Build();
            // CreateHost is looked up among non-public statics too and called with the layered
            // configuration.
            Host = (IHost)ProgramMethod("CreateHost").Invoke(null, new object[] { configuration });
            // The concrete adapter is needed for its Error text, shown when an install fails.
            var windows = (WindowsServiceAdapter)Host.Services.GetRequiredService<IWindowsServiceAdapter>();
            // Every service under SMIServicesSettings:Services is installed through the sc.exe
            // stub, which records it in the state folder.
            foreach (var service in configuration.GetSection("SMIServicesSettings:Services").GetChildren())
            {
                Assert.True(windows.InstallService(service["WindowsServiceName"], service["Name"], service["Name"] + ".exe"), windows.Error);
            }
        }

        /// <summary>A service's state as the sc.exe stand-in keeps it (stopped, running).</summary>
        public string ServiceState(string name)
        {
            // The file may hold several state= lines and the last one counts. Substring(6) drops
            // the "state=" prefix, so "state=running" gives "running".
            return File.ReadAllLines(Path.Combine(State, "services", name)).Last(l => l.StartsWith("state=")).Substring(6);
        }

        public static MethodInfo ProgramMethod(string name)
        {
            return typeof(MainForm).Assembly.GetType("TalviTo.SMI.Tools.Install.Bootstrapper.Program")
                .GetMethod(name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
        }

        /// <summary>
        /// Puts the update files next to the installer (true) or takes them away (false).
        /// </summary>
        public static void UpdateFilesPresent(params bool[] present)
        {
            // present needs at least as many entries as UpdateFiles.
            for (int i = 0; i < UpdateFiles.Length; i++)
            {
                string file = Path.Combine(OutputFolder, UpdateFiles[i]);
                if (present[i])
                {
                    File.WriteAllText(file, "update");
                }
                else
                {
                    File.Delete(file);
                }
            }
        }

        public static IEnumerable<Control> All(Control parent)
        {
            // Depth-first: each control is followed by all its descendants before its next
            // sibling.
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        /// <summary>
        /// Lets the window run (its message queue pumped here) until the condition holds.
        /// </summary>
        public static void RunUntil(Func<bool> condition, int seconds = 60)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.Elapsed.TotalSeconds < seconds, "The installer did not finish in time.");
                // DoEvents runs the window's handlers and any updates queued to it on this thread;
                // without it the window would not advance while this loop waits.
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Clicks "Start Upgrade" and waits until the button is enabled again (run over).
        /// </summary>
        public static void StartUpgrade(MainForm form)
        {
            var button = All(form).OfType<Button>().Single(b => b.Text == "Start Upgrade");
            button.PerformClick();
            // The button is disabled right after the click, which shows the run has started; it
            // being enabled again marks the end.
            Assert.False(button.Enabled);
            RunUntil(() => button.Enabled);
        }

        public void Dispose()
        {
            // The host is disposed before the server stops. The environment variables are cleared
            // so the next host sets its own.
            Host.Dispose();
            Services.Stop();
            Environment.SetEnvironmentVariable("STUB_BIN_LOG", null);
            Environment.SetEnvironmentVariable("STUB_BIN_STATE", null);
            File.Delete(ProgramLog);
            Directory.Delete(State, true);
        }
    }
}
