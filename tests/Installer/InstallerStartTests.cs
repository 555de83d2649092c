/*
 * Opens the installer window and checks what it shows at start. It expects a PreInstallation step
 * followed by one step per entry under Updates in MicrosoftUpdates.json, in file order. It also
 * expects a title made from the configured bootstrapper title and the program's version, and an
 * auth-token request sent to the services server.
 */
using System;
using System.IO;
using System.Linq;
using CosMxOSSetup.Controls;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using TalviTo.SMI.Tools.Install.Bootstrapper;
using Xunit;

namespace TalviTo.Tests.Installer
{
    [Collection("Installer")]
    public class InstallerStartTests
    {
        [Fact]
        public void WindowListsPreInstallationAndOneStepPerUpdate()
        {
            using var installer = new InstallerHost();
            using var form = installer.Host.Services.GetRequiredService<MainForm>();
            form.Show();

            var updates = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "MicrosoftUpdates.json")));
            // Each update's Name property is its step label.
            var expected = new[] { "PreInstallation" }.Concat(((JObject)updates["Updates"]).Properties().Select(u => (string)u.Value["Name"]));
            var steps = InstallerHost.All(form).OfType<StepStatusControl>().Select(s => s.ProgressText);
            Assert.Equal(expected, steps);

            var appSettings = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "appsettings.json")));
            string version = (string)InstallerHost.ProgramMethod("GetBootstrapperVersion").Invoke(null, null);
            // The title joins the configured text and the version with " - ".
            Assert.Equal((string)appSettings["GeneralSettings"]["Instructions"]["BootstrapperTitle"]["Text"] + " - " + version, form.Text);
            Assert.Contains(installer.Services.Requests, r => r.StartsWith("GET api/auth/token"));
            form.Close();
        }
    }
}
