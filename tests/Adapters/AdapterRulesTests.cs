/*
 * Drives the service adapters against FakeServices, an HttpListener on a loopback port that
 * answers each request path with whatever status and body the test last stored for it. Each test
 * fills in answers, builds an adapter whose services all point at that one base URL, and calls it.
 * It then rewrites answers, or closes the listener, and calls again, so one fake covers both the
 * success and the failure cases. The checks cover how an installed version string maps to an API
 * generation, token fetching, health status and the rules for the instrument being idle.
 */
using System.Collections.Concurrent;
using System.Net;
using Microsoft.Extensions.Options;
using TalviTo.SMI.Tools.Common.APIVersion;
using TalviTo.SMI.Tools.Common.ServiceAdapters.AuthClientAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration;
using TalviTo.SMI.Tools.Common.ServiceAdapters.DatabaseAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.StateServiceAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.WindowsServiceAdapter;
using TalviTo.SMI.Tools.Common.ServiceClients.AppState;
using TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService;
using Xunit;

namespace TalviTo.Tests.Adapters
{
    public class AdapterRulesTests
    {
        // Answers each path with the status and body set for it, 404 otherwise.
        private sealed class FakeServices : IDisposable
        {
            /// <summary>
            /// Concurrent because the test thread rewrites answers while the serving task reads
            /// them. Each request looks its key up afresh, so a change takes effect on the next
            /// call. Keys are the URL path without its leading slash, and the query string is not
            /// part of the key.
            /// </summary>
            public readonly ConcurrentDictionary<string, (int Status, string Body)> Answers = new ConcurrentDictionary<string, (int, string)>();
            private readonly HttpListener listener = new HttpListener();
            public string BaseUrl { get; }

            public FakeServices()
            {
                // The base URL ends with a slash, as HttpListener prefixes must, so service paths
                // such as api/auth/token are appended straight after it.
                BaseUrl = $"http://127.0.0.1:{TestEnvironment.FreePort()}/";
                listener.Prefixes.Add(BaseUrl);
                listener.Start();
                // Not awaited: the loop runs in the background until the listener is closed, and
                // Dispose is what ends it.
                Task.Run(Serve);
            }

            private async Task Serve()
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    // Once the listener is closed, the pending GetContextAsync throws, and
                    // returning here ends the loop.
                    try { context = await listener.GetContextAsync(); } catch { return; }
                    if (!Answers.TryGetValue(context.Request.Url.AbsolutePath.TrimStart('/'), out var answer))
                    {
                        // Any path the test has not set is answered with 404 and an empty body.
                        answer = (404, "");
                    }
                    context.Response.StatusCode = answer.Status;
                    var bytes = System.Text.Encoding.UTF8.GetBytes(answer.Body);
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
            }

            public void Dispose() => listener.Close();
        }

        /// <summary>
        /// Both services share one base URL, so the single fake serves the Application and Hardware
        /// endpoints alike.
        /// </summary>
        private static SMIServicesSettings Services(string baseUrl) => new SMIServicesSettings
        {
            Services = new Dictionary<string, SMIWindowsService>
            {
                ["Application"] = new SMIWindowsService { Name = "Application", BaseUrl = baseUrl, ApiScope = "api.ads", AssumeRunning = true },
                ["Hardware"] = new SMIWindowsService { Name = "Hardware", BaseUrl = baseUrl, ApiScope = "api.hds", AssumeRunning = true },
            }
        };

        private static AuthClientAdapter Auth() => new AuthClientAdapter(Options.Create(new OidcSettings()), null, new CosMxServiceAdapter14());

        /// <summary>
        /// The first two version strings sit just below and exactly at 6.1.201150.0 and are
        /// expected to map to different generations. An all-zero version and an unparsable string
        /// are both expected to give V11.
        /// </summary>
        [Theory]
        [InlineData("6.1.201149.9", CosMxAPIVersion.v4_0)]
        [InlineData("6.1.201150.0", CosMxAPIVersion.v6x1x201150)]
        [InlineData("0.0.0.0", CosMxAPIVersion.V11)]
        [InlineData("unknown", CosMxAPIVersion.V11)]
        public void InstalledVersion_MapsToItsApiGeneration(string version, CosMxAPIVersion expected)
        {
            Assert.Equal(expected, new CosMxServiceAPI(null).GetCosMxAPIVersion(version));
        }

        [Fact]
        public async Task AccessToken_IsTheJsonStringAnswered_OrNullWhenTheServiceIsDown()
        {
            using (var fake = new FakeServices())
            {
                // The body is a JSON string literal, and the assertion expects the adapter to
                // return its content without the quotes.
                fake.Answers["api/auth/token"] = (200, "\"tok\"");
                var auth = Auth();
                Assert.Equal("tok", await auth.GetAccessToken(Services(fake.BaseUrl).Services["Application"]));

                // Closing the listener early makes the next request fail to connect. The using
                // block's Dispose later closes it a second time.
                fake.Dispose();
                Assert.Null(await auth.GetAccessToken(Services(fake.BaseUrl).Services["Application"]));
                // A failed call is expected to give null and to leave a message naming the service
                // in Error, rather than to throw.
                Assert.Contains("Application is not running", auth.Error);
            }
        }

        [Fact]
        public void Health_IsOkOnlyWhenTheServiceSaysOk()
        {
            using (var fake = new FakeServices())
            {
                fake.Answers["api/auth/token"] = (200, "\"tok\"");
                var settings = Services(fake.BaseUrl);
                var adapter = new WindowsServiceAdapter(Options.Create(settings), Auth(), Options.Create(new NetworkCommunicationSettings()), null, null);

                // The health answer is read from the JSON status field. A 503 with an empty body
                // is expected to give Unavailable rather than an exception.
                fake.Answers["smi-service/health-check"] = (200, "{\"status\":\"Ok\"}");
                Assert.Equal(HealthStatus.Ok, adapter.ServiceHealthStatus(settings.Services["Hardware"]));
                fake.Answers["smi-service/health-check"] = (503, "");
                Assert.Equal(HealthStatus.Unavailable, adapter.ServiceHealthStatus(settings.Services["Hardware"]));
            }
        }

        [Fact]
        public async Task CosMxIdle_NeedsIdleApplication_NoActiveRun_AndIdleHardware()
        {
            using (var fake = new FakeServices())
            {
                fake.Answers["api/auth/token"] = (200, "\"tok\"");
                // These three answers together are the idle case: the application is Idle, there
                // is no activeRun object, and the hardware is Idle.
                fake.Answers["api/state/run"] = (200, "{\"appState\":\"Idle\"}");
                fake.Answers["api/state/hardware"] = (200, "{\"hardwareStatus\":\"Idle\"}");
                var adapter = new StateServiceAdapter(Options.Create(new ConnectionSettings()), Options.Create(Services(fake.BaseUrl)),
                    new CosMxServiceAdapter14(), Auth(), new AppStateEnumVersion14(), new CosMxServiceAPI(null), null, null);
                Assert.True(await adapter.IsCosMxIdle(true));

                // With true as the argument, busy hardware makes the instrument not idle. Called
                // without the argument, the same busy hardware is expected not to matter.
                fake.Answers["api/state/hardware"] = (200, "{\"hardwareStatus\":\"Busy\"}");
                Assert.False(await adapter.IsCosMxIdle(true));
                Assert.True(await adapter.IsCosMxIdle());

                // An activeRun with active set to true outweighs the Idle application state and
                // sets the exact message asserted next.
                fake.Answers["api/state/run"] = (200, "{\"appState\":\"Idle\",\"activeRun\":{\"active\":true}}");
                Assert.False(await adapter.IsCosMxIdle());
                Assert.Equal("There is an active run in progress.", adapter.Error);

                // A 401 from the state path is expected to be reported as the identity service
                // being down, not as a busy instrument.
                fake.Answers["api/state/run"] = (401, "");
                Assert.False(await adapter.IsCosMxIdle());
                Assert.Contains("Identity service is not running", adapter.Error);
            }
        }
    }
}
