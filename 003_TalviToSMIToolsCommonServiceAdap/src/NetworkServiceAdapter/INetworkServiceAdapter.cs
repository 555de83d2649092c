namespace TalviTo.SMI.Tools.Common.ServiceAdapters.NetworkServiceAdapter
{
    using System.Threading.Tasks;
    using TalviTo.SMI.Common.ServiceAdapters.Events;
    using TalviTo.SMI.Common.ServiceAdapters.Models;
    using TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration;

    /// <summary>
    /// Contract for HTTP reachability, TCP port and ping checks.
    /// </summary>
    public interface INetworkServiceAdapter
    {
        string Error { get; set; }
        BaseEvent NetworkEvent { get; set; }
        void TriggerEvent(string msg, LogEventType logEventType);
        Task<bool> CheckNetworkCommunication(string url);
        Task<bool> IsPortBlocked(string server, int port, int timeoutInSeconds, bool suppressMessageEvents = false);
        Task<bool> IsUrlReachable(OutboundConnection outboundConnection, bool suppressMessageEvents = false);
    }
}
