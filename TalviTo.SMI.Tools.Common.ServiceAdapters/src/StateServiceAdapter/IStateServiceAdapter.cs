using TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Events;
using TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using File = TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService.File;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.StateServiceAdapter
{
    /// <summary>
    /// Contract for the application and hardware services: run and hardware state, idle checks,
    /// triggers, doors, RFID and kits. Failures are exposed through Error.
    /// </summary>
    public interface IStateServiceAdapter
    {
        /// <summary>
        /// Holds the reason for the last failure. Failing calls overwrite it, and a successful call
        /// does not clear it, so the text can come from an earlier call.
        /// </summary>
        string Error { get; set; }
        StateServiceEvent StateServiceEvent { get; set; }
        Task<bool> ForceStateChange(int destinationState);
        /// <summary>
        /// When checkHardwareIdleState is false, only the run and application state are checked.
        /// </summary>
        Task<bool> IsCosMxIdle(bool checkHardwareIdleState = false);
        /// <summary>
        /// Returns false only if polling throws. Running out of attempts still returns true.
        /// </summary>
        Task<bool> EnsureServiceIdle(SMIWindowsService smiService);
        Task<RunState> GetRunState();
        Task<FlowCell> GetFlowCellById(Guid id);
        Task<List<File>> GetFilesByFlowcellIdAndType(Guid flowCellId, FileTypeEnums fileType);
        Task<bool> ClearCriticalError();
        Task<bool> BottleRfidReadComplete(BottleState payload);
        Task<bool> TrayRfidReadComplete(TrayRfidRead payload);
        Task<bool> ScanAutomationComplete(FileTypeEnums fileType);
        Task<bool> ScanFileAssemblyEvent(ScanAssemblyCompletePayload payload, FileTypeEnums fileType);
        Task<HardwareState> GetHardwareState();
        Task<Common.ServiceClients.Models.HardwareService.TrayState> GetTrayState();
    }
}
