/*
 * Supplies the API 1.1 routes as virtual string properties, each a path relative to the service's
 * BaseUrl. Some routes hold composite-format placeholders such as {0} and {1}, which callers fill
 * in. The 1.2 and 1.3 adapters override only the routes they add, so every route they do not
 * override is inherited unchanged. An empty string marks a route this version lacks.
 */
namespace TalviTo.SMI.Tools.Common.APIVersion
{
    /// <summary>
    /// Routes of API 1.1. Later versions derive from it and override what they add; the run start
    /// state and scan area queries are not in this version (empty).
    /// </summary>
    public class CosMxServiceAdapter11 : ICosMxServiceAPIAdapter
    {
        /// <summary>
        /// {0} is the API scope, so a scope S gives "api/auth/token?scope=S".
        /// </summary>
        public virtual string GetAccessTokenUrl => "api/auth/token?scope={0}";
        public virtual string GetActiveBatchIdsUrl => "api/batches/active";
        public virtual string GetErrorBatchIdsUrl => "api/batches/error";
        public virtual string PreviewScanEventUrl => "api/files/preview-scan";
        public virtual string Morphology2dEventUrl => "api/files/morphology-2d";
        public virtual string SpotFileEventUrl => "api/files/spot-files";
        /// <summary>
        /// Unlike its neighbours it has no Url suffix, but it is a route like the others.
        /// </summary>
        public virtual string Morphology2dCompleteEvent => "api/files/morphology-2d/complete";
        public virtual string CountingCyclesCompleteUrl => "api/files/counting-cycles/complete";
        /// <summary>
        /// {0} is the batch id; for example, id 42 gives "api/batches/42".
        /// </summary>
        public virtual string GetBatchByIdUrl => "api/batches/{0}";
        public virtual string UpdateBatchUrl => "api/batches";
        /// <summary>
        /// {0} is the flow cell id; for example, id 7 gives "api/batches/flowcell/7/redrive".
        /// </summary>
        public virtual string RedriveFlowCellUrl => "api/batches/flowcell/{0}/redrive";
        /// <summary>
        /// {0} is the CES version from CosMxServiceAPI.GetCesAPIVersion: "v1" below API v4.0 and
        /// "v2" from it. A 4.x install therefore gets "api/ces/v2/cosmx/probe-kits".
        /// </summary>
        public virtual string GetCesCosmxProbeKitUrl => "api/ces/{0}/cosmx/probe-kits";
        public virtual string GetCesCosmxMorphologyKitUrl => "api/ces/{0}/cosmx/morphology-kits";
        public virtual string GetCesCosmxOwnersUrl => "api/ces/{0}/cosmx/owners";
        /// <summary>
        /// {0} is the DTA version, which GetDtaAPIVersion returns as "v1", giving
        /// "api/cgs/v1/configuration/atomx".
        /// </summary>
        public virtual string GetCgsConfigurationAtomxConfigUrl => "api/cgs/{0}/configuration/atomx";
        public virtual string GetCgsConfigurationInstrumentConfigUrl => "api/cgs/{0}/configuration/instrument";
        public virtual string GetCgsConfigurationDtaConfigurationUrl => "api/cgs/{0}/configuration/dta";
        public virtual string GetCgsConfigurationDtaFullConfigurationUrl => "api/cgs/{0}/configuration/dta/full";
        public virtual string ScrubStaleRunsUrl => "api/runs/scrub-stale";
        /// <summary>
        /// This is the same path string as GetRunByIdUrl below.
        /// </summary>
        public virtual string UpdateRunByIdUrl => "api/runs/{0}";
        public virtual string GetRunsUrl => "api/runs";
        /// <summary>
        /// Empty here because 1.1 has no run start state query. CosMxServiceAdapter12 overrides it.
        /// </summary>
        public virtual string GetRunStartStateUrl => "";
        public virtual string GetRunStateUrl => "api/state/run";
        public virtual string GetRunByIdUrl => "api/runs/{0}";
        public virtual string GetFlowCellByIdUrl => "api/flowcells/{0}";
        /// <summary>
        /// Takes two placeholders. Flow cell 5 and file type Spot give
        /// "api/flowcells/5/files/Spot".
        /// </summary>
        public virtual string GetFilesByFlowcellIdAndTypeUrl => "api/flowcells/{0}/files/{1}";
        public virtual string CancelRunSetupUrl => "api/triggers/cancel-run-setup";
        public virtual string ClearCriticalErrorUrl => "api/triggers/clear-critical-error";
        public virtual string BottleRfidReadCompleteUrl => "api/triggers/bottle-rfid-read-complete";
        public virtual string TrayRfidReadCompleteUrl => "api/triggers/tray-rfid-read-complete";
        public virtual string TissueFindCompleteUrl => "api/triggers/tissue-find-complete";
        public virtual string PreviewScanCompleteUrl => "api/triggers/preview-scan-complete";
        public virtual string TissueScanAssemblyEventUrl => "api/files/tissue-scan-assembly";
        public virtual string PreviewScanAssemblyEventUrl => "api/files/preview-scan-assembly";
        /// <summary>
        /// Both scan area routes stay empty until CosMxServiceAdapter13 overrides them.
        /// </summary>
        public virtual string GetTissueFindScanAreaByFlowcellIdUrl => "";
        public virtual string GetPreviewScanAreaByFlowcellIdUrl => "";
        /// <summary>
        /// This hardware state sits under api/state like the run state, while the next two queries
        /// sit under api/instrument.
        /// </summary>
        public virtual string GetHardwareStateUrl => "api/state/hardware";
        public virtual string GetInstrumentStateUrl => "api/instrument/state";
        public virtual string GetTrayStateUrl => "api/instrument/tray";
        /// <summary>
        /// With the suffix appended, a lock request reads "api/doors/upper/lock/True".
        /// </summary>
        public virtual string PostUpperDoorLockStateUrl => "api/doors/upper/lock";
        public virtual string PostTrayDoorLockStateUrl => "api/doors/tray/lock";
        public virtual string PostWasteDoorLockStateUrl => "api/doors/waste/lock";
        public virtual string PostSetConsumablesUnusedUrl => "api/consumables/unused";
        public virtual string PostRFIDScanStartBottlesUrl => "api/rfid/scan/bottles";
        public virtual string PostRFIDScanStartTrayUrl => "api/rfid/scan/tray";
        public virtual string PostRFIDScanCancelUrl => "api/rfid/scan/cancel";
        /// <summary>
        /// The kit routes here carry no version segment, unlike the CES kit routes above.
        /// </summary>
        public virtual string GetProbeKitsUrl => "api/probe-kits";
        public virtual string GetMorphologyKitsUrl => "api/morphology-kits";
    }
}
