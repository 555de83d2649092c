using TalviTo.SMI.Common.ProcessManager.Models;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Events;
using System.Threading.Tasks;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.TelemetryServiceAdapter
{
    /// <summary>
    /// Which telemetry servers the forwarding agent is configured for.
    /// </summary>
    public enum TelemetryConfigurationType
    {
        None,
        Preproduction,
        Production
    }

    /// <summary>
    /// Contract for opting the instrument in or out of telemetry. Progress and errors go through SplunkEvent.
    /// </summary>
    public interface ITelemetryServiceAdapter
    {
        SplunkEvent SplunkEvent { get; set; }
        Task<ProcessResult> TelemetryOptIn();
        Task<ProcessResult> TelemetryOptOut();
    }
}
