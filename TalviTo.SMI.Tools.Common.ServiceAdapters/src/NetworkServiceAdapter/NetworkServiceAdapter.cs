/*
 * Probes network connectivity three ways: repeated HTTP GETs until a 200 OK, a timed TCP connect
 * followed by an ICMP ping, and a timed TCP connect alone. Progress and failures are reported as
 * DoWorkState messages through NetworkEvent, and the TCP probes can be told not to publish them.
 * Problems caught by an outer handler are written to Error instead of being published. The HTTP
 * check gets its timeout, retry count and delay from NetworkCommunicationSettings, while the TCP
 * probes take their timeouts from their arguments. Error keeps its last value across calls,
 * because a later success never clears it.
 */
namespace TalviTo.SMI.Tools.Common.ServiceAdapters.NetworkServiceAdapter
{
    using System;
    using System.Net;
    using System.Net.Http;
    using System.Net.NetworkInformation;
    using System.Net.Sockets;
    using System.Threading;
    using System.Threading.Tasks;
    using Microsoft.Extensions.Options;
    using TalviTo.SMI.Common.ServiceAdapters.Events;
    using TalviTo.SMI.Common.ServiceAdapters.Models;
    using TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration;

    /// <summary>
    /// Network communication checks.
    /// </summary>
    public class NetworkServiceAdapter : INetworkServiceAdapter
    {
        /// <summary>
        /// Read once in the constructor and used only by CheckNetworkCommunication.
        /// </summary>
        private NetworkCommunicationSettings networkCommunicationSettings;

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkServiceAdapter"/> class.
        /// </summary>
        /// <param name="networkCommunicationSettings">Network communication settings.</param>
        public NetworkServiceAdapter(IOptions<NetworkCommunicationSettings> networkCommunicationSettings)
        {
            // Value is read here, so the same settings instance serves every later call.
            this.networkCommunicationSettings = networkCommunicationSettings.Value;
            // Created here so that subscribers can attach before any check runs and every publish
            // has a non-null target.
            NetworkEvent = new BaseEvent();
        }

        /// <summary>
        /// Gets or sets the last error.
        /// </summary>
        public string Error { get; set; }

        /// <summary>
        /// Gets or sets the network event.
        /// </summary>
        public BaseEvent NetworkEvent { get; set; }

        /// <summary>
        /// Publishes a message on the network event.
        /// </summary>
        /// <param name="msg">Message.</param>
        /// <param name="logEventType">Log event type.</param>
        public void TriggerEvent(string msg, LogEventType logEventType)
        {
            // Lets callers publish their own message through the same event channel that the
            // checks use.
            DoWorkState state = new DoWorkState { LogEventType = logEventType, Message = msg };
            NetworkEvent.TriggerEvent(state);
        }

        /// <summary>
        /// Checks that the url answers with OK.
        /// </summary>
        /// <param name="url">Url to check.</param>
        /// <returns>Returns true if the url answered with OK.</returns>
        public async Task<bool> CheckNetworkCommunication(string url)
        {
            // The starting notice is always published, because this method has no suppress flag.
            DoWorkState state = new DoWorkState { LogEventType = LogEventType.Information };
            state.Message = "Checking network communication for " + url;
            NetworkEvent.TriggerEvent(state);

            // Counts outer attempts. The loop condition uses <=, so with
            // CheckNetworkCommunicationRetries = 3 there are up to 4 outer attempts of up to 3
            // GETs each, or 12 requests in total.
            int retryAttempts = 0;
            bool result = false;
            // An outer attempt ends early if an exception is thrown. The loop stops as soon as any
            // GET returns OK.
            do
            {
                retryAttempts++;
                try
                {
                    // A fresh client is built for each outer attempt and disposed at the end of
                    // it. Its Timeout is in seconds, taken from the settings.
                    using (HttpClient client = new HttpClient())
                    {
                        client.Timeout = TimeSpan.FromSeconds(networkCommunicationSettings.CheckNetworkCommunicationTimeout);
                        HttpResponseMessage response = null;
                        // Only 200 OK counts as success. Any other status, including other 2xx
                        // codes, leads to a delay and another request.
                        for (int i = 0; i < networkCommunicationSettings.CheckNetworkCommunicationRetries; i++)
                        {
                            response = await client.GetAsync(url);
                            if (response.StatusCode == HttpStatusCode.OK)
                            {
                                result = true;
                                break;
                            }

                            // The wait also happens after the last non-OK response of an attempt,
                            // before the outer loop starts again.
                            await Task.Delay(networkCommunicationSettings.CheckNetworkCommunicationDelay);
                        }

                        if (!result)
                        {
                            // Reports the status and reason phrase of the last response received
                            // in this attempt.
                            Error = $"There was a network communication problem. ({response.StatusCode}). {response.ReasonPhrase} (NetworkServiceAdaptor.CheckNetworkCommunication)";
                        }
                    }
                }
                catch (HttpRequestException ex)
                {
                    // When an inner exception exists, its message replaces the outer one, so only
                    // the innermost-but-one message is kept.
                    Error = "There was a network communication problem. " + ex.Message + " (NetworkServiceAdaptor.CheckNetworkCommunication)";
                    if (ex.InnerException != null)
                    {
                        Error = "There was a network communication problem. " + ex.InnerException.Message + " (NetworkServiceAdaptor.CheckNetworkCommunication)";
                    }
                }
                catch (Exception ex)
                {
                    // A request timeout from HttpClient is not an HttpRequestException, so it is
                    // recorded here. The outer loop then retries.
                    Error = "There was a network communication problem. " + ex.Message + " (NetworkServiceAdaptor.CheckNetworkCommunication)";
                    if (ex.InnerException != null)
                    {
                        Error = "There was a network communication problem. " + ex.InnerException.Message + " (NetworkServiceAdaptor.CheckNetworkCommunication)";
                    }
                }
            }
            while (!result && retryAttempts <= networkCommunicationSettings.CheckNetworkCommunicationRetries);

            return result;
        }

        /// <summary>
        /// Checks whether a port on a server is blocked or unreachable.
        /// </summary>
        /// <param name="server">Server.</param>
        /// <param name="port">Port.</param>
        /// <param name="timeoutInSeconds">Timeout in seconds.</param>
        /// <param name="suppressMessageEvents">If true, no events are published.</param>
        /// <returns>Returns true if the port is blocked or the server is not reachable.</returns>
        public async Task<bool> IsPortBlocked(string server, int port, int timeoutInSeconds, bool suppressMessageEvents = false)
        {
            // One state object is reused, so whichever branch runs sets its final type and message
            // before it is published.
            DoWorkState state = new DoWorkState { LogEventType = LogEventType.Information };
            try
            {
                using (TcpClient tcpClient = new TcpClient())
                {
                    try
                    {
                        // The token source cancels after timeoutInSeconds. For example, 5 makes it
                        // cancel after 5 seconds.
                        using (CancellationTokenSource cancellationTokenSource = new CancellationTokenSource(TimeSpan.FromSeconds(timeoutInSeconds)))
                        {
                            CancellationToken token = cancellationTokenSource.Token;
                            try
                            {
                                // WhenAny returns whichever task finishes first, and Unwrap
                                // surfaces that task's outcome. A failed connect therefore throws
                                // SocketException, while the timeout cancels the delay and throws
                                // TaskCanceledException. An infinite delay on its own would never
                                // finish.
                                await Task.WhenAny(tcpClient.ConnectAsync(server, port), Task.Delay(Timeout.Infinite, token)).Unwrap();
                            }
                            catch (SocketException ex)
                            {
                                // A refused or failed connect counts as blocked, so the method
                                // returns true.
                                state.LogEventType = LogEventType.Error;
                                state.Message = $"Unable to reach {server}:{port}, check firewall settings. Error code: {ex.SocketErrorCode}";
                                if (!suppressMessageEvents)
                                {
                                    NetworkEvent.TriggerEvent(state);
                                }

                                return true;
                            }

                            // A TCP connect alone is not enough here. The host must also answer a
                            // ping within the same timeout converted to milliseconds, for example
                            // 5 s becomes 5000 ms.
                            if (IsServerReachable(server, timeoutInSeconds * 1000))
                            {
                                state.LogEventType = LogEventType.Success;
                                state.Message = $"{server}:{port} is not blocked and reachable";
                                if (!suppressMessageEvents)
                                {
                                    NetworkEvent.TriggerEvent(state);
                                }

                                return false;
                            }

                            // The port accepted the connection but the ping failed, so this still
                            // returns true. The event is marked Warning rather than Error.
                            state.LogEventType = LogEventType.Warning;
                            state.Message = $"{server}:{port} is not blocked but is not reachable";
                            if (!suppressMessageEvents)
                            {
                                NetworkEvent.TriggerEvent(state);
                            }

                            return true;
                        }
                    }
                    catch (TaskCanceledException)
                    {
                        // Reached when the timeout wins the race, so the connect never completed.
                        state.LogEventType = LogEventType.Error;
                        state.Message = $"Unable to reach {server}:{port}, check firewall settings, the port is likely blocked.";
                        if (!suppressMessageEvents)
                        {
                            NetworkEvent.TriggerEvent(state);
                        }

                        return true;
                    }
                    catch (Exception)
                    {
                        // Any other failure during the connect or ping step also counts as
                        // blocked.
                        state.LogEventType = LogEventType.Error;
                        state.Message = $"Unable to reach {server}:{port}, check firewall settings.";
                        if (!suppressMessageEvents)
                        {
                            NetworkEvent.TriggerEvent(state);
                        }

                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures outside the inner handlers only set Error and publish nothing, whatever
                // suppressMessageEvents says. The result is still true, meaning blocked.
                Error = "There was a network communication problem. " + ex.Message + " (NetworkServiceAdaptor.IsPortBlocked)";
                if (ex.InnerException != null)
                {
                    Error = "There was a network communication problem. " + ex.InnerException.Message + " (NetworkServiceAdaptor.IsPortBlocked)";
                }

                return true;
            }
        }

        /// <summary>
        /// Checks whether an outbound connection can be opened.
        /// </summary>
        /// <param name="outboundConnection">Outbound connection.</param>
        /// <param name="suppressMessageEvents">If true, no events are published.</param>
        /// <returns>Returns true if the connection could be opened.</returns>
        public async Task<bool> IsUrlReachable(OutboundConnection outboundConnection, bool suppressMessageEvents = false)
        {
            // The boolean sense is the reverse of IsPortBlocked: true means the connection opened.
            DoWorkState state = new DoWorkState { LogEventType = LogEventType.Information };
            try
            {
                using (TcpClient tcpClient = new TcpClient())
                {
                    try
                    {
                        using (CancellationTokenSource cancellationTokenSource = new CancellationTokenSource(TimeSpan.FromSeconds(outboundConnection.TimeoutSeconds)))
                        {
                            CancellationToken token = cancellationTokenSource.Token;
                            try
                            {
                                // Uses the same connect-or-timeout race as IsPortBlocked, with the
                                // timeout taken from the OutboundConnection.
                                await Task.WhenAny(tcpClient.ConnectAsync(outboundConnection.Server, outboundConnection.Port), Task.Delay(Timeout.Infinite, token)).Unwrap();
                                // Success here needs only the TCP connect. No ping is made, unlike
                                // IsPortBlocked.
                                return true;
                            }
                            catch (SocketException ex)
                            {
                                state.LogEventType = LogEventType.Error;
                                state.Message = $"Unable to reach {outboundConnection.Server}:{outboundConnection.Port}, check firewall settings. Error code: {ex.SocketErrorCode}";
                                if (!suppressMessageEvents)
                                {
                                    NetworkEvent.TriggerEvent(state);
                                }

                                return false;
                            }
                        }
                    }
                    catch (TaskCanceledException)
                    {
                        // A timeout before the connect completes returns false, meaning
                        // unreachable.
                        state.LogEventType = LogEventType.Error;
                        state.Message = $"Unable to reach {outboundConnection.Server}:{outboundConnection.Port}, check firewall settings, the port is likely blocked.";
                        if (!suppressMessageEvents)
                        {
                            NetworkEvent.TriggerEvent(state);
                        }

                        return false;
                    }
                    catch (Exception)
                    {
                        state.LogEventType = LogEventType.Error;
                        state.Message = $"Unable to reach {outboundConnection.Server}:{outboundConnection.Port}, check firewall settings.";
                        if (!suppressMessageEvents)
                        {
                            NetworkEvent.TriggerEvent(state);
                        }

                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                // As in IsPortBlocked, this path writes Error without publishing an event, then
                // reports the URL as unreachable.
                Error = "There was a network communication problem. " + ex.Message + " (NetworkServiceAdaptor.IsPortBlocked)";
                if (ex.InnerException != null)
                {
                    Error = "There was a network communication problem. " + ex.InnerException.Message + " (NetworkServiceAdaptor.IsPortBlocked)";
                }

                return false;
            }
        }

        /// <summary>
        /// Sends one synchronous ping. Any exception, for example a host name that cannot be
        /// resolved, is turned into false.
        /// </summary>
        private bool IsServerReachable(string hostNameOrAddress, int timeoutMs)
        {
            try
            {
                using (Ping ping = new Ping())
                {
                    // Only IPStatus.Success counts. A timeout or any other status gives false.
                    return ping.Send(hostNameOrAddress, timeoutMs).Status == IPStatus.Success;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
