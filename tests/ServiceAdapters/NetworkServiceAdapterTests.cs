/*
 * Times and checks the network probes: CheckNetworkCommunication on both adapters, plus
 * IsPortBlocked and IsUrlReachable. A StandIn server supplies a port that answers. A port that
 * TestEnvironment reports free supplies one with no listener.
 */
using System.Diagnostics;
using Microsoft.Extensions.Options;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration;
using TalviTo.SMI.Tools.Common.ServiceAdapters.NetworkServiceAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.WindowsServiceAdapter;
using Xunit;

namespace TalviTo.Tests.ServiceAdapters
{
    /// <summary>NetworkServiceAdapter's checks (and WindowsServiceAdapter's communication check) on 127.0.0.1: the stand-in's port is open, a free one is closed.</summary>
    [Collection("SMI folders")]
    public class NetworkServiceAdapterTests
    {
        [Fact]
        public async Task Communication_IsOkOnlyWhenTheUrlAnswersOk_WaitingTheDelayBetweenTries()
        {
            using (var standIn = new StandIn())
            {
                // The settings are Retries 1 and Delay 100 ms. The 200 ms lower bound below means
                // a failing check must wait the delay at least twice, and the 4000 ms upper bound
                // fails the test if it stalls.
                var adapter = new NetworkServiceAdapter(Options.Create(new NetworkCommunicationSettings { CheckNetworkCommunicationRetries = 1, CheckNetworkCommunicationDelay = 100 }));
                Assert.True(await adapter.CheckNetworkCommunication(standIn.BaseUrl + "stub/state"));

                var watch = Stopwatch.StartNew();
                Assert.False(await adapter.CheckNetworkCommunication(standIn.BaseUrl + "no/such/file"));
                Assert.InRange(watch.ElapsedMilliseconds, 200, 4000);
                // The server is reachable but answers 404, and the status is reported in
                // parentheses.
                Assert.Contains("(NotFound)", adapter.Error);

                // Nothing listens on a free port, so the connection itself fails and Error starts
                // with the general network message.
                Assert.False(await adapter.CheckNetworkCommunication($"http://127.0.0.1:{TestEnvironment.FreePort()}/"));
                Assert.StartsWith("There was a network communication problem.", adapter.Error);
            }
        }

        [Fact]
        public async Task WindowsServiceAdapterCommunication_WaitsTheDelayBetweenTries()
        {
            using (var standIn = new StandIn())
            {
                // Only the services and network settings are passed, and the other dependencies
                // are null, so this check must not touch them.
                var adapter = new WindowsServiceAdapter(Options.Create(new SMIServicesSettings { Services = new Dictionary<string, SMIWindowsService>() }), null,
                    Options.Create(new NetworkCommunicationSettings { CheckNetworkCommunicationRetries = 1, CheckNetworkCommunicationDelay = 100 }), null, null);
                var watch = Stopwatch.StartNew();
                Assert.False(await adapter.CheckNetworkCommunication(standIn.BaseUrl + "no/such/file"));
                Assert.InRange(watch.ElapsedMilliseconds, 200, 4000);
            }
        }

        [Fact]
        public async Task Ports_AreOpenWhereAServiceListens()
        {
            using (var standIn = new StandIn())
            {
                var adapter = new NetworkServiceAdapter(Options.Create(new NetworkCommunicationSettings()));
                // The StandIn server listens on Port, so the port is not blocked and the
                // connection is reachable.
                Assert.False(await adapter.IsPortBlocked("127.0.0.1", standIn.Port, 2));
                Assert.True(await adapter.IsUrlReachable(new OutboundConnection("127.0.0.1", standIn.Port, 2)));

                int closed = TestEnvironment.FreePort();
                // A free port has no listener, so both answers flip.
                Assert.True(await adapter.IsPortBlocked("127.0.0.1", closed, 2));
                Assert.False(await adapter.IsUrlReachable(new OutboundConnection("127.0.0.1", closed, 2)));
            }
        }
    }
}
