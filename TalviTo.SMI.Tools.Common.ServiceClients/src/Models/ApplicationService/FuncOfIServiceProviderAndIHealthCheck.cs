namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService
{
    /// <summary>
    /// Schema of the health check factory delegate (Func&lt;IServiceProvider, IHealthCheck&gt;).
    /// </summary>
    public partial class FuncOfIServiceProviderAndIHealthCheck : Delegate
    {
    }
}
