using TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Events;
using TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService;
using System;
using System.Collections.Generic;
using System.Net.Http;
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
        string Error { get; set; }
        StateServiceEvent StateServiceEvent { get; set; }
        Task<string> GetHttpResponseError(HttpResponseMessage httpResponse, string defaultError);
        void SetBearerToken();
        void TriggerEvent(string msg, SMI.Common.ServiceAdapters.Models.LogEventType logEventType);
        Task<bool> ForceStateChange(int destinationState);
        Task<bool> IsCosMxIdle(bool checkHardwareIdleState = false);
        Task<bool> EnsureServiceIdle(SMIWindowsService smiService);
        Task<ScrubStaleRunsResult> ScrubStaleRuns();
        Task<Run> UpdateRun(Run run);
        Task<List<Run>> GetRuns();
        Task<RunStartState> GetRunStartState();
        Task<RunState> GetRunState();
        Task<Run> GetRunById(Guid id);
        Task<FlowCell> GetFlowCellById(Guid id);
        Task<List<File>> GetFilesByFlowcellIdAndType(Guid flowCellId, FileTypeEnums fileType);
        Task<bool> CancelRunSetup();
        Task<bool> ClearCriticalError();
        Task<bool> BottleRfidReadComplete(BottleState payload);
        Task<bool> TrayRfidReadComplete(TrayRfidRead payload);
        Task<bool> ScanAutomationComplete(FileTypeEnums fileType);
        Task<bool> ScanFileAssemblyEvent(ScanAssemblyCompletePayload payload, FileTypeEnums fileType);
        Task<ScanArea> GetTissueFindScanAreaByFlowcellId(Guid flowCellId);
        Task<ScanArea> GetPreviewScanAreaByFlowcellId(Guid flowCellId);
        Task<HardwareState> GetHardwareState();
        Task<InstrumentState> GetInstrumentState();
        Task<TrayState> GetTrayState();
        Task<bool> PostUpperDoorLockState(bool locked);
        Task<bool> PostTrayDoorLockState(bool locked);
        Task<bool> PostWasteDoorLockState(bool locked);
        Task<bool> PostSetConsumablesUnused();
        Task<bool> PostRFIDScanStartBottles();
        Task<bool> PostRFIDScanStartTray();
        Task<bool> PostRFIDScanCancel();
        Task<List<ProbeKit>> GetProbeKits();
        Task<List<MorphologyKit>> GetMorphologyKits();
    }
}
