using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using CosMxOSSetup.Controls;
using InstrumentServices;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Newtonsoft.Json.Linq;
using TalviTo.SMI.Tools.Install.Bootstrapper;
using Xunit;

namespace TalviTo.Tests.Installer
{
    /// <summary>
    /// Builds the installer the way its Main does: the program's own CreateHost over the shipped
    /// appsettings.json, pointed at the instrument services stand-in started here.
    /// </summary>
    public sealed class InstallerHost : IDisposable
    {
        public InstrumentServicesServer Services { get; } = new InstrumentServicesServer();
        public IHost Host { get; }

        public InstallerHost(Dictionary<string, string?>? settings = null)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Services.Start(port);

            var values = new Dictionary<string, string?>();
            foreach (var service in new[] { "Identity", "Application", "Hardware" })
            {
                values[$"SMIServicesSettings:Services:{service}:BaseUrl"] = $"http://127.0.0.1:{port}/";
            }
            foreach (var setting in settings ?? new Dictionary<string, string?>())
            {
                values[setting.Key] = setting.Value;
            }
            IConfiguration configuration = new ConfigurationBuilder()
                .AddJsonFile(Path.Combine(AppContext.BaseDirectory, "appsettings.json"))
                .AddInMemoryCollection(values)
                .Build();
            Host = (IHost)ProgramMethod("CreateHost").Invoke(null, new object[] { configuration });
        }

        public static MethodInfo ProgramMethod(string name)
        {
            return typeof(MainForm).Assembly.GetType("TalviTo.SMI.Tools.Install.Bootstrapper.Program")
                .GetMethod(name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
        }

        public void Dispose()
        {
            Host.Dispose();
            Services.Stop();
        }
    }

    public class InstallerStartTests
    {
        private static IEnumerable<Control> All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        [Fact]
        public void WindowListsPreInstallationAndOneStepPerUpdate()
        {
            using var installer = new InstallerHost();
            using var form = installer.Host.Services.GetRequiredService<MainForm>();
            form.Show();

            var updates = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "MicrosoftUpdates.json")));
            var expected = new[] { "PreInstallation" }.Concat(((JObject)updates["Updates"]).Properties().Select(u => (string)u.Value["Name"]));
            var steps = All(form).OfType<StepStatusControl>().Select(s => s.ProgressText);
            Assert.Equal(expected, steps);

            var appSettings = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "appsettings.json")));
            string version = (string)InstallerHost.ProgramMethod("GetBootstrapperVersion").Invoke(null, null);
            Assert.Equal((string)appSettings["GeneralSettings"]["Instructions"]["BootstrapperTitle"]["Text"] + " - " + version, form.Text);
            Assert.Contains(installer.Services.Requests, r => r.StartsWith("GET api/auth/token"));
            form.Close();
        }
    }
}
