using TalviTo.SMI.Common.ServiceAdapters.Models;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Events;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Models;
using TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService;
using System.ServiceProcess;
using System.Threading.Tasks;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.WindowsServiceAdapter
{
    /// <summary>
    /// Contract for installing, starting, stopping and checking the instrument's Windows services.
    /// Failures are exposed through Error and ToggleServicesEvent.
    /// </summary>
    public interface IWindowsServiceAdapter
    {
        string Error { get; set; }
        ToggleServicesEvent ToggleServicesEvent { get; set; }
        bool RestartService(string serviceName);
        bool StopService(string serviceName);
        bool StartService(string serviceName);
        ServiceControllerStatus ServiceRunningStatus(SMIWindowsService service);
        bool ToggleCosMxServices(ServiceControl serviceControl);
        Task<bool> EnsureServiceHealth(SMIWindowsService smiService);
        Task<bool> CheckNetworkCommunication(string url);
        Task<bool> StopServicesWithVerification(SMIWindowsService smiServiceA, SMIWindowsService smiServiceB);
    }
}
