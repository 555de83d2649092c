/*
 * OutboundConnection holds a server and port to test, and ParseUrl splits a combined host:port
 * string into them; NetworkCommunicationSettings carries retry count, delay, timeout and the
 * outbound port and timeout seconds.
 */
namespace TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration
{
    /// <summary>
    /// Holds a server and port to test.
    /// </summary>
    public class OutboundConnection
    {
        public string Server { get; set; }

        public int Port { get; set; }

        public int DefaultPort { get; set; } = 443;

        public int TimeoutSeconds { get; set; } = 5;

        public OutboundConnection(string server, int port = 443, int timeOut = 5)
        {
            this.TimeoutSeconds = timeOut;
            this.Server = server;
            this.Port = port;
        }

        public void ParseUrl()
        {
            var server = this.Server;
            var port = this.Port;

            var serverArray = this.Server.Split(':');
            if (serverArray != null && serverArray.Length == 2 && int.TryParse(serverArray[1], out var parsedPort))
            {
                server = serverArray[0];
                port = parsedPort;
            }

            this.Port = port;
            this.Server = server;
        }
    }

    public class NetworkCommunicationSettings
    {
        public int CheckNetworkCommunicationRetries { get; set; } = 5;

        public int CheckNetworkCommunicationDelay { get; set; } = 1000;

        public int CheckNetworkCommunicationTimeout { get; set; } = 5000;

        public int OutboundPort { get; set; } = 443;

        public int OutboundTimeoutSeconds { get; set; } = 5;
    }
}
