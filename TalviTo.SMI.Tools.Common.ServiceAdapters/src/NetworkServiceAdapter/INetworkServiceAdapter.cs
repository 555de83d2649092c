namespace TalviTo.SMI.Tools.Common.ServiceAdapters.NetworkServiceAdapter
{
    /// <summary>
    /// Contract for HTTP reachability, TCP port and ping checks.
    /// </summary>
    public interface INetworkServiceAdapter
    {
    }
}
