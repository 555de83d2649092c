/*
 * Runs the browser sign-in from start to finish. First the chrome.exe App Paths key in the test
 * registry is pointed at a stub browser, and an HttpListener waits on a free loopback port for the
 * redirect. Then AuthClientAdapter starts the workflow, and the code in the redirect's query
 * string is exchanged for a token at the StandIn token endpoint. That token must then authorize a
 * GET of api/state/run on the Application service. The finally block closes the listener and
 * removes the registry key, so neither outlives the test.
 */
using System.IO;
using System.Net;
using Microsoft.Extensions.Options;
using Microsoft.Win32;
using TalviTo.SMI.Common.ProcessManager;
using TalviTo.SMI.Common.RegistryAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.ChromePathFinderAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration;
using Xunit;

namespace TalviTo.Tests.ServiceAdapters
{
    /// <summary>AuthClientAdapter's browser sign-in against the stand-in.</summary>
    [Collection("SMI folders")]
    public class AuthClientAdapterTests
    {
        private const string ChromeKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\chrome.exe";

        [Fact]
        public async Task BrowserSignIn_BringsACode_ThatTheVerifierTurnsIntoAToken()
        {
            TestEnvironment.UseTestRegistry();
            var registry = new RegistryAdapter();
            // The path is written with a null value name under the 32-bit view of LocalMachine.
            // The same RegistryAdapter instance is handed to ChromePathFinderAdapter below, so the
            // adapter reads the stub path rather than a real browser.
            Assert.True(registry.SetRegistryValue(RegistryHive.LocalMachine, ChromeKey, null, Path.Combine(TestEnvironment.StubBin, "chrome"), RegistryView.Registry32));
            var redirect = new HttpListener();
            // HttpListener prefixes must end in a slash, and the same string is given to
            // OidcSettings as RedirectUri, so the browser comes back to this listener.
            string redirectUri = $"http://127.0.0.1:{TestEnvironment.FreePort()}/signin/";
            redirect.Prefixes.Add(redirectUri);
            redirect.Start();
            try
            {
                using (var standIn = new StandIn())
                {
                    var oidc = new OidcSettings
                    {
                        AuthorizationEndpoint = standIn.BaseUrl + "connect/authorize", TokenEndpoint = standIn.BaseUrl + "connect/token",
                        ClientId = "cosmx", RedirectUri = redirectUri, CodeChallengeMethod = "S256",
                    };
                    var chrome = new ChromePathFinderAdapter(new ProcessMgr(), Options.Create(new ChromeSettings()), registry);
                    var auth = standIn.Auth(oidc, chrome);

                    auth.StartOAuthWorkflow();
                    // GetContextAsync is called after the workflow starts, but the listener was
                    // started earlier, so a redirect that arrives first waits in its queue.
                    var callback = redirect.GetContextAsync();
                    // Assert.Same passes only when the callback finishes first; after 20 seconds
                    // the delay wins and the test fails instead of hanging.
                    Assert.Same(callback, await Task.WhenAny(callback, Task.Delay(20000)));
                    string code = callback.Result.Request.QueryString["code"];
                    // Closing the response ends the browser's pending request.
                    callback.Result.Response.Close();

                    string token = await auth.RequestAccessTokenAsync(code);
                    Assert.NotNull(token);
                    using (var client = auth.SetBearerToken(standIn.Settings.Services["Application"], token))
                    {
                        Assert.Equal(HttpStatusCode.OK, (await client.GetAsync("api/state/run")).StatusCode);
                    }
                }
            }
            finally
            {
                redirect.Close();
                // Passing false means no exception is thrown if the key is already gone.
                Registry.LocalMachine.DeleteSubKey(ChromeKey, false);
            }
        }
    }
}
