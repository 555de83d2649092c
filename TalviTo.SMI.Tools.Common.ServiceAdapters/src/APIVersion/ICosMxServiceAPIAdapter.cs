namespace TalviTo.SMI.Tools.Common.APIVersion
{
    /// <summary>
    /// Routes of the instrument services for one API version, relative to the service's BaseUrl
    /// (which ends with "/"). Application service unless noted.
    /// </summary>
    public interface ICosMxServiceAPIAdapter
    {
        /// <summary>Application service: GET, {0} = API scope; answers the token as a JSON string.</summary>
        string GetAccessTokenUrl { get; }
        string GetActiveBatchIdsUrl { get; }
        string GetErrorBatchIdsUrl { get; }
        string PreviewScanEventUrl { get; }
        string Morphology2dEventUrl { get; }
        string SpotFileEventUrl { get; }
        string Morphology2dCompleteEvent { get; }
        string CountingCyclesCompleteUrl { get; }
        /// <summary>{0} = batch id.</summary>
        string GetBatchByIdUrl { get; }
        string UpdateBatchUrl { get; }
        /// <summary>{0} = flow cell id.</summary>
        string RedriveFlowCellUrl { get; }
        /// <summary>CGS service, {0} = CES API version.</summary>
        string GetCesCosmxProbeKitUrl { get; }
        /// <summary>CGS service, {0} = CES API version.</summary>
        string GetCesCosmxMorphologyKitUrl { get; }
        /// <summary>CGS service, {0} = CES API version.</summary>
        string GetCesCosmxOwnersUrl { get; }
        /// <summary>CGS service, {0} = DTA API version.</summary>
        string GetCgsConfigurationAtomxConfigUrl { get; }
        /// <summary>CGS service, {0} = DTA API version.</summary>
        string GetCgsConfigurationInstrumentConfigUrl { get; }
        /// <summary>CGS service, {0} = DTA API version.</summary>
        string GetCgsConfigurationDtaConfigurationUrl { get; }
        /// <summary>CGS service, {0} = DTA API version.</summary>
        string GetCgsConfigurationDtaFullConfigurationUrl { get; }
        string ScrubStaleRunsUrl { get; }
        /// <summary>{0} = run id.</summary>
        string UpdateRunByIdUrl { get; }
        string GetRunsUrl { get; }
        /// <summary>Empty where the version has no such query.</summary>
        string GetRunStartStateUrl { get; }
        string GetRunStateUrl { get; }
        /// <summary>{0} = run id.</summary>
        string GetRunByIdUrl { get; }
        /// <summary>{0} = flow cell id.</summary>
        string GetFlowCellByIdUrl { get; }
        /// <summary>{0} = flow cell id, {1} = file type name.</summary>
        string GetFilesByFlowcellIdAndTypeUrl { get; }
        string CancelRunSetupUrl { get; }
        string ClearCriticalErrorUrl { get; }
        string BottleRfidReadCompleteUrl { get; }
        string TrayRfidReadCompleteUrl { get; }
        string TissueFindCompleteUrl { get; }
        string PreviewScanCompleteUrl { get; }
        string TissueScanAssemblyEventUrl { get; }
        string PreviewScanAssemblyEventUrl { get; }
        /// <summary>{0} = flow cell id; empty where the version has no such query.</summary>
        string GetTissueFindScanAreaByFlowcellIdUrl { get; }
        /// <summary>{0} = flow cell id; empty where the version has no such query.</summary>
        string GetPreviewScanAreaByFlowcellIdUrl { get; }
        string GetHardwareStateUrl { get; }
        /// <summary>Hardware service.</summary>
        string GetInstrumentStateUrl { get; }
        /// <summary>Hardware service.</summary>
        string GetTrayStateUrl { get; }
        /// <summary>Hardware service; the caller appends /True or /False.</summary>
        string PostUpperDoorLockStateUrl { get; }
        /// <summary>Hardware service; the caller appends /True or /False.</summary>
        string PostTrayDoorLockStateUrl { get; }
        /// <summary>Hardware service; the caller appends /True or /False.</summary>
        string PostWasteDoorLockStateUrl { get; }
        /// <summary>Hardware service.</summary>
        string PostSetConsumablesUnusedUrl { get; }
        /// <summary>Hardware service.</summary>
        string PostRFIDScanStartBottlesUrl { get; }
        /// <summary>Hardware service.</summary>
        string PostRFIDScanStartTrayUrl { get; }
        /// <summary>Hardware service.</summary>
        string PostRFIDScanCancelUrl { get; }
        string GetProbeKitsUrl { get; }
        string GetMorphologyKitsUrl { get; }
    }
}
