namespace TalviTo.SMI.Tools.Common.ServiceClients.AppState.Version20;
using System.Runtime.Serialization;

/// <summary>
/// Enum describing the states possible of the Instrument Application Software
/// </summary>
public enum AppState : int
{
    /// <summary>
    /// Instrument Application State, 'Initializing'
    /// </summary>
    [EnumMember(Value = "Initializing")]
    Initializing = 0,

    /// <summary>
    /// Instrument Application State, 'Starting'
    /// </summary>
    [EnumMember(Value = "Starting")]
    Starting,

    /// <summary>
    /// Instrument Application State, 'Running'
    /// </summary>
    [EnumMember(Value = "Running")]
    Running,

    /// <summary>
    /// Instrument Application State, 'Idle'
    /// </summary>
    [EnumMember(Value = "Idle")]
    Idle,

    /// <summary>
    /// Instrument Application State, 'RunSetup'
    /// </summary>
    [EnumMember(Value = "RunSetup")]
    RunSetup,

    /// <summary>
    /// Instrument Application State, 'RunSetupLanding'
    /// </summary>
    [EnumMember(Value = "RunSetupLanding")]
    RunSetupLanding,

    /// <summary>
    /// Instrument Application State, 'AwaitFlowCellCreate'
    /// </summary>
    [EnumMember(Value = "AwaitFlowCellCreate")]
    AwaitFlowCellCreate,

    /// <summary>
    /// Instrument Application State, 'AwaitFlowcellSearch'
    /// </summary>
    [EnumMember(Value = "AwaitFlowcellSearch")]
    AwaitFlowcellSearch,

    /// <summary>
    /// Instrument Application State, 'ProcessingRun'
    /// </summary>
    [EnumMember(Value = "ProcessingRun")]
    ProcessingRun,

    /// <summary>
    /// Instrument Application State, 'LoadInstrument'
    /// </summary>
    [EnumMember(Value = "LoadInstrument")]
    LoadInstrument,

    /// <summary>
    /// Instrument Application State, 'EmptyWaste'
    /// </summary>
    [EnumMember(Value = "EmptyWaste")]
    EmptyWaste,

    /// <summary>
    /// Instrument Application State, 'AwaitOpenWasteDoor'
    /// </summary>
    [EnumMember(Value = "AwaitOpenWasteDoor")]
    AwaitOpenWasteDoor,

    /// <summary>
    /// Instrument Application State, 'AwaitRemoveWasteBottle'
    /// </summary>
    [EnumMember(Value = "AwaitRemoveWasteBottle")]
    AwaitRemoveWasteBottle,

    /// <summary>
    /// Instrument Application State, 'AwaitLoadWasteBottle'
    /// </summary>
    [EnumMember(Value = "AwaitLoadWasteBottle")]
    AwaitLoadWasteBottle,

    /// <summary>
    /// Instrument Application State, 'CheckWasteConnection'
    /// </summary>
    [EnumMember(Value = "CheckWasteConnection")]
    CheckWasteConnection,

    /// <summary>
    /// Instrument Application State, 'AwaitCloseWasteDoor'
    /// </summary>
    [EnumMember(Value = "AwaitCloseWasteDoor")]
    AwaitCloseWasteDoor,

    /// <summary>
    /// Instrument Application State, 'AwaitUserReconnectOpen'
    /// </summary>
    [EnumMember(Value = "AwaitUserReconnectOpen")]
    AwaitUserReconnectOpen,

    /// <summary>
    /// Instrument Application State, 'AwaitUserReconnectClose'
    /// </summary>
    [EnumMember(Value = "AwaitUserReconnectClose")]
    AwaitUserReconnectClose,

    /// <summary>
    /// Instrument Application State, 'LoadFlowCells'
    /// </summary>
    [EnumMember(Value = "LoadFlowCells")]
    LoadFlowCells,

    /// <summary>
    /// Instrument Application State, 'AwaitUpperDoorOpenLoad'
    /// </summary>
    [EnumMember(Value = "AwaitUpperDoorOpenLoad")]
    AwaitUpperDoorOpenLoad,

    /// <summary>
    /// Instrument Application State, 'AwaitNestClampOpenLoad'
    /// </summary>
    [EnumMember(Value = "AwaitNestClampOpenLoad")]
    AwaitNestClampOpenLoad,

    /// <summary>
    /// Instrument Application State, 'AwaitFlowCellBarcodeScan'
    /// </summary>
    [EnumMember(Value = "AwaitFlowCellBarcodeScan")]
    AwaitFlowCellBarcodeScan,

    /// <summary>
    /// Instrument Application State, 'ValidateKnownBarcode'
    /// </summary>
    [EnumMember(Value = "ValidateKnownBarcode")]
    ValidateKnownBarcode,

    /// <summary>
    /// Instrument Application State, 'AwaitUnknownBarcode'
    /// </summary>
    [EnumMember(Value = "AwaitUnknownBarcode")]
    AwaitUnknownBarcode,

    /// <summary>
    /// Instrument Application State, 'AwaitFlowCellInsert'
    /// </summary>
    [EnumMember(Value = "AwaitFlowCellInsert")]
    AwaitFlowCellInsert,

    /// <summary>
    /// Instrument Application State, 'AwaitNestClampCloseLoad'
    /// </summary>
    [EnumMember(Value = "AwaitNestClampCloseLoad")]
    AwaitNestClampCloseLoad,

    /// <summary>
    /// Instrument Application State, 'ReplaceBulkReagents'
    /// </summary>
    [EnumMember(Value = "ReplaceBulkReagents")]
    ReplaceBulkReagents,

    /// <summary>
    /// Instrument Application State, 'AwaitRemoveBottles'
    /// </summary>
    [EnumMember(Value = "AwaitRemoveBottles")]
    AwaitRemoveBottles,

    /// <summary>
    /// Instrument Application State, 'AwaitLoadBottles'
    /// </summary>
    [EnumMember(Value = "AwaitLoadBottles")]
    AwaitLoadBottles,

    /// <summary>
    /// Instrument Application State, 'AwaitBottleRemoveInvalid'
    /// </summary>
    [EnumMember(Value = "AwaitBottleRemoveInvalid")]
    AwaitBottleRemoveInvalid,

    /// <summary>
    /// Instrument Application State, 'AwaitBottleRemoveIncompatible'
    /// </summary>
    [EnumMember(Value = "AwaitBottleRemoveIncompatible")]
    AwaitBottleRemoveIncompatible,

    /// <summary>
    /// Instrument Application State, 'AwaitBottleRemoveUsed'
    /// </summary>
    [EnumMember(Value = "AwaitBottleRemoveUsed")]
    AwaitBottleRemoveUsed,

    /// <summary>
    /// Instrument Application State, 'AwaitCloseUpperDoor'
    /// </summary>
    [EnumMember(Value = "AwaitCloseUpperDoor")]
    AwaitCloseUpperDoor,

    /// <summary>
    /// Instrument Application State, 'ConfirmRun'
    /// </summary>
    [EnumMember(Value = "ConfirmRun")]
    ConfirmRun,

    /// <summary>
    /// Instrument Application State, 'AwaitConfirmRun'
    /// </summary>
    [EnumMember(Value = "AwaitConfirmRun")]
    AwaitConfirmRun,

    /// <summary>
    /// Instrument Application State, 'DeckValidation'
    /// </summary>
    [EnumMember(Value = "DeckValidation")]
    DeckValidation,

    /// <summary>
    /// Instrument Application State, 'AwaitDeckValidation'
    /// </summary>
    [EnumMember(Value = "AwaitDeckValidation")]
    AwaitDeckValidation,

    /// <summary>
    /// Instrument Application State, 'ReplaceReagentTray'
    /// </summary>
    [EnumMember(Value = "ReplaceReagentTray")]
    ReplaceReagentTray,

    /// <summary>
    /// Instrument Application State, 'AwaitTrayDoorUnlock'
    /// </summary>
    [EnumMember(Value = "AwaitTrayDoorUnlock")]
    AwaitTrayDoorUnlock,

    /// <summary>
    /// Instrument Application State, 'AwaitTrayDoorOpen'
    /// </summary>
    [EnumMember(Value = "AwaitTrayDoorOpen")]
    AwaitTrayDoorOpen,

    /// <summary>
    /// Instrument Application State, 'AwaitTrayRemove'
    /// </summary>
    [EnumMember(Value = "AwaitTrayRemove")]
    AwaitTrayRemove,

    /// <summary>
    /// Instrument Application State, 'AwaitTrayPresent'
    /// </summary>
    [EnumMember(Value = "AwaitTrayPresent")]
    AwaitTrayPresent,

    /// <summary>
    /// Instrument Application State, 'ValidateTrayType'
    /// </summary>
    [EnumMember(Value = "ValidateTrayType")]
    ValidateTrayType,

    /// <summary>
    /// Instrument Application State, 'AwaitTrayRemoveInvalid'
    /// </summary>
    [EnumMember(Value = "AwaitTrayRemoveInvalid")]
    AwaitTrayRemoveInvalid,

    /// <summary>
    /// Instrument Application State, 'AwaitTrayRemoveUsed'
    /// </summary>
    [EnumMember(Value = "AwaitTrayRemoveUsed")]
    AwaitTrayRemoveUsed,

    /// <summary>
    /// Instrument Application State, 'AwaitTrayRemoveNotInserted'
    /// </summary>
    [EnumMember(Value = "AwaitTrayRemoveNotInserted")]
    AwaitTrayRemoveNotInserted,

    /// <summary>
    /// Instrument Application State, 'AwaitTrayConfirmInsufficient'
    /// </summary>
    [EnumMember(Value = "AwaitTrayConfirmInsufficient")]
    AwaitTrayConfirmInsufficient,

    /// <summary>
    /// Instrument Application State, 'AwaitTrayRemoveIncompatible'
    /// </summary>
    [EnumMember(Value = "AwaitTrayRemoveIncompatible")]
    AwaitTrayRemoveIncompatible,

    /// <summary>
    /// Instrument Application State, 'AwaitTrayConfirmLowCapacity'
    /// </summary>
    [EnumMember(Value = "AwaitTrayConfirmLowCapacity")]
    AwaitTrayConfirmLowCapacity,

    /// <summary>
    /// Instrument Application State, 'AwaitTrayDoorClose'
    /// </summary>
    [EnumMember(Value = "AwaitTrayDoorClose")]
    AwaitTrayDoorClose,

    /// <summary>
    /// Instrument Application State, 'TissueFindScanSetupAcquire'
    /// </summary>
    [EnumMember(Value = "TissueFindScanSetupAcquire")]
    TissueFindScanSetupAcquire,

    /// <summary>
    /// Instrument Application State, 'AwaitTissueFindScanSetupAcquire'
    /// </summary>
    [EnumMember(Value = "AwaitTissueFindScanSetupAcquire")]
    AwaitTissueFindScanSetupAcquire,

    /// <summary>
    /// Instrument Application State, 'ScanAreaSelection'
    /// </summary>
    [EnumMember(Value = "ScanAreaSelection")]
    ScanAreaSelection,

    /// <summary>
    /// Instrument Application State, 'AwaitScanAreaSelection'
    /// </summary>
    [EnumMember(Value = "AwaitScanAreaSelection")]
    AwaitScanAreaSelection,

    /// <summary>
    /// Instrument Application State, 'PreviewScan'
    /// </summary>
    [EnumMember(Value = "PreviewScan")]
    PreviewScan,

    /// <summary>
    /// Instrument Application State, 'AwaitPreviewScan'
    /// </summary>
    [EnumMember(Value = "AwaitPreviewScan")]
    AwaitPreviewScan,

    /// <summary>
    /// Instrument Application State, 'FovSelection'
    /// </summary>
    [EnumMember(Value = "FovSelection")]
    FovSelection,

    /// <summary>
    /// Instrument Application State, 'AwaitFovSelection'
    /// </summary>
    [EnumMember(Value = "AwaitFovSelection")]
    AwaitFovSelection,

    /// <summary>
    /// Instrument Application State, 'Cycling'
    /// </summary>
    [EnumMember(Value = "Cycling")]
    Cycling,

    /// <summary>
    /// Instrument Application State, 'AwaitCycling'
    /// </summary>
    [EnumMember(Value = "AwaitCycling")]
    AwaitCycling,

    /// <summary>
    /// Instrument Application State, 'CleanSetup'
    /// </summary>
    [EnumMember(Value = "CleanSetup")]
    CleanSetup,

    /// <summary>
    /// Instrument Application State, 'AwaitTrayDoorUnlockClean'
    /// </summary>
    [EnumMember(Value = "AwaitTrayDoorUnlockClean")]
    AwaitTrayDoorUnlockClean,

    /// <summary>
    /// Instrument Application State, 'AwaitTrayDoorOpenClean'
    /// </summary>
    [EnumMember(Value = "AwaitTrayDoorOpenClean")]
    AwaitTrayDoorOpenClean,

    /// <summary>
    /// Instrument Application State, 'AwaitTrayRemoveClean'
    /// </summary>
    [EnumMember(Value = "AwaitTrayRemoveClean")]
    AwaitTrayRemoveClean,

    /// <summary>
    /// Instrument Application State, 'AwaitTrayRemoveInvalidClean'
    /// </summary>
    [EnumMember(Value = "AwaitTrayRemoveInvalidClean")]
    AwaitTrayRemoveInvalidClean,

    /// <summary>
    /// Instrument Application State, 'AwaitTrayRemoveUsedClean'
    /// </summary>
    [EnumMember(Value = "AwaitTrayRemoveUsedClean")]
    AwaitTrayRemoveUsedClean,

    /// <summary>
    /// Instrument Application State, 'AwaitTrayRemoveNotInsertedClean'
    /// </summary>
    [EnumMember(Value = "AwaitTrayRemoveNotInsertedClean")]
    AwaitTrayRemoveNotInsertedClean,

    /// <summary>
    /// Instrument Application State, 'AwaitTrayPresentClean'
    /// </summary>
    [EnumMember(Value = "AwaitTrayPresentClean")]
    AwaitTrayPresentClean,

    /// <summary>
    /// Instrument Application State, 'ValidateTrayTypeClean'
    /// </summary>
    [EnumMember(Value = "ValidateTrayTypeClean")]
    ValidateTrayTypeClean,

    /// <summary>
    /// Instrument Application State, 'AwaitTrayDoorCloseClean'
    /// </summary>
    [EnumMember(Value = "AwaitTrayDoorCloseClean")]
    AwaitTrayDoorCloseClean,

    /// <summary>
    /// Instrument Application State, 'Cleaning'
    /// </summary>
    [EnumMember(Value = "Cleaning")]
    Cleaning,

    /// <summary>
    /// Instrument Application State, 'AwaitCleaning'
    /// </summary>
    [EnumMember(Value = "AwaitCleaning")]
    AwaitCleaning,

    /// <summary>
    /// Instrument Application State, 'UnloadEmptyWaste'
    /// </summary>
    [EnumMember(Value = "UnloadEmptyWaste")]
    UnloadEmptyWaste,

    /// <summary>
    /// Instrument Application State, 'AwaitOpenWasteDoorUnload'
    /// </summary>
    [EnumMember(Value = "AwaitOpenWasteDoorUnload")]
    AwaitOpenWasteDoorUnload,

    /// <summary>
    /// Instrument Application State, 'AwaitRemoveWasteBottleUnload'
    /// </summary>
    [EnumMember(Value = "AwaitRemoveWasteBottleUnload")]
    AwaitRemoveWasteBottleUnload,

    /// <summary>
    /// Instrument Application State, 'AwaitLoadWasteBottleUnload'
    /// </summary>
    [EnumMember(Value = "AwaitLoadWasteBottleUnload")]
    AwaitLoadWasteBottleUnload,

    /// <summary>
    /// Instrument Application State, 'CheckWasteConnectionUnload'
    /// </summary>
    [EnumMember(Value = "CheckWasteConnectionUnload")]
    CheckWasteConnectionUnload,

    /// <summary>
    /// Instrument Application State, 'AwaitCloseWasteDoorUnload'
    /// </summary>
    [EnumMember(Value = "AwaitCloseWasteDoorUnload")]
    AwaitCloseWasteDoorUnload,

    /// <summary>
    /// Instrument Application State, 'AwaitUserReconnectOpenUnload'
    /// </summary>
    [EnumMember(Value = "AwaitUserReconnectOpenUnload")]
    AwaitUserReconnectOpenUnload,

    /// <summary>
    /// Instrument Application State, 'AwaitUserReconnectCloseUnload'
    /// </summary>
    [EnumMember(Value = "AwaitUserReconnectCloseUnload")]
    AwaitUserReconnectCloseUnload,

    /// <summary>
    /// Instrument Application State, 'UnloadFlowCells'
    /// </summary>
    [EnumMember(Value = "UnloadFlowCells")]
    UnloadFlowCells,

    /// <summary>
    /// Instrument Application State, 'AwaitUnloadFlowCells'
    /// </summary>
    [EnumMember(Value = "AwaitUnloadFlowCells")]
    AwaitUnloadFlowCells,

    /// <summary>
    /// Instrument Application State, 'RunComplete'
    /// </summary>
    [EnumMember(Value = "RunComplete")]
    RunComplete,

    /// <summary>
    /// Instrument Application State, 'CriticalError'
    /// </summary>
    [EnumMember(Value = "CriticalError")]
    CriticalError,

    /// <summary>
    /// Instrument Application State, 'RecoveringError'
    /// </summary>
    [EnumMember(Value = "RecoveringError")]
    RecoveringError,

    /// <summary>
    /// Instrument Application State, 'AwaitCyclingHDSRestart'
    /// </summary>
    [EnumMember(Value = "AwaitCyclingHDSRestart")]
    AwaitCyclingHDSRestart,

    /// <summary>
    /// Instrument Application State, 'RecoveringErrorDeckUserIntervention'
    /// </summary>
    [EnumMember(Value = "RecoveringErrorDeckUserIntervention")]
    RecoveringErrorDeckUserIntervention,

    /// <summary>
    /// Instrument Application State, 'AwaitRecoveringErrorDeckUserIntervention'
    /// </summary>
    [EnumMember(Value = "AwaitRecoveringErrorDeckUserIntervention")]
    AwaitRecoveringErrorDeckUserIntervention,


    /// <summary>
    /// Instrument Application State, 'RecoveringErrorTrayUserIntervention'
    /// </summary>
    [EnumMember(Value = "RecoveringErrorTrayUserIntervention")]
    RecoveringErrorTrayUserIntervention,

    /// <summary>
    /// Instrument Application State, 'AwaitRecoveringErrorTrayUserIntervention'
    /// </summary>
    [EnumMember(Value = "AwaitRecoveringErrorTrayUserIntervention")]
    AwaitRecoveringErrorTrayUserIntervention,

    /// <summary>
    /// Instrument Application State, 'RecoveringErrorWasteUserIntervention'
    /// </summary>
    [EnumMember(Value = "RecoveringErrorWasteUserIntervention")]
    RecoveringErrorWasteUserIntervention,

    /// <summary>
    /// Instrument Application State, 'AwaitRecoveringErrorWasteUserIntervention'
    /// </summary>
    [EnumMember(Value = "AwaitRecoveringErrorWasteUserIntervention")]
    AwaitRecoveringErrorWasteUserIntervention,

    /// <summary>
    /// Instrument Application State, 'RecoveringErrorDispatchResume'
    /// </summary>
    [EnumMember(Value = "RecoveringErrorDispatchResume")]
    RecoveringErrorDispatchResume,

    /// <summary>
    /// Instrument Application State, 'AbortingRun'
    /// </summary>
    [EnumMember(Value = "AbortingRun")]
    AbortingRun,

    /// <summary>
    /// Instrument Application State, 'Faulted'
    /// </summary>
    [EnumMember(Value = "Faulted")]
    Faulted,

    /// <summary>
    /// Instrument Application State, 'Stopping'
    /// </summary>
    [EnumMember(Value = "Stopping")]
    Stopping,

    /// <summary>
    /// Instrument Application State, 'Stopped'
    /// </summary>
    [EnumMember(Value = "Stopped")]
    Stopped,

    /// <summary>
    /// Instrument Application State, 'OnDemandCleanProcessing'
    /// </summary>
    [EnumMember(Value = "OnDemandCleanProcessing")]
    OnDemandCleanProcessing,

    /// <summary>
    /// Instrument Application State, 'OnDemandCleanLoadInstrument'
    /// </summary>
    [EnumMember(Value = "OnDemandCleanLoadInstrument")]
    OnDemandCleanLoadInstrument,

    /// <summary>
    /// Instrument Application State, 'OnDemandCleanLoadUpperDeck'
    /// </summary>
    [EnumMember(Value = "OnDemandCleanLoadUpperDeck")]
    OnDemandCleanLoadUpperDeck,

    /// <summary>
    /// Instrument Application State, 'AwaitOnDemandCleanLoadUpperDeck'
    /// </summary>
    [EnumMember(Value = "AwaitOnDemandCleanLoadUpperDeck")]
    AwaitOnDemandCleanLoadUpperDeck,

    /// <summary>
    /// Instrument Application State, 'OnDemandCleanLoadCleaningTray'
    /// </summary>
    [EnumMember(Value = "OnDemandCleanLoadCleaningTray")]
    OnDemandCleanLoadCleaningTray,

    /// <summary>
    /// Instrument Application State, 'AwaitOnDemandCleanTrayDoorUnlock'
    /// </summary>
    [EnumMember(Value = "AwaitOnDemandCleanTrayDoorUnlock")]
    AwaitOnDemandCleanTrayDoorUnlock,

    /// <summary>
    /// Instrument Application State, 'AwaitOnDemandCleanLoadCleaningTray'
    /// </summary>
    [EnumMember(Value = "AwaitOnDemandCleanLoadCleaningTray")]
    AwaitOnDemandCleanLoadCleaningTray,

    /// <summary>
    /// Instrument Application State, 'OnDemandCleanEmptyWaste'
    /// </summary>
    [EnumMember(Value = "OnDemandCleanEmptyWaste")]
    OnDemandCleanEmptyWaste,

    /// <summary>
    /// Instrument Application State, 'AwaitOnDemandCleanEmptyWaste'
    /// </summary>
    [EnumMember(Value = "AwaitOnDemandCleanEmptyWaste")]
    AwaitOnDemandCleanEmptyWaste,

    /// <summary>
    /// Instrument Application State, 'OnDemandCleanAutomation'
    /// </summary>
    [EnumMember(Value = "OnDemandCleanAutomation")]
    OnDemandCleanAutomation,

    /// <summary>
    /// Instrument Application State, 'AwaitOnDemandCleanAutomation'
    /// </summary>
    [EnumMember(Value = "AwaitOnDemandCleanAutomation")]
    AwaitOnDemandCleanAutomation,

    /// <summary>
    /// Instrument Application State, 'OnDemandCleanUnloadInstrument'
    /// </summary>
    [EnumMember(Value = "OnDemandCleanUnloadInstrument")]
    OnDemandCleanUnloadInstrument,

    /// <summary>
    /// Instrument Application State, 'OnDemandCleanUnloadFlowCells'
    /// </summary>
    [EnumMember(Value = "OnDemandCleanUnloadFlowCells")]
    OnDemandCleanUnloadFlowCells,

    /// <summary>
    /// Instrument Application State, 'AwaitOnDemandCleanUnloadFlowCells'
    /// </summary>
    [EnumMember(Value = "AwaitOnDemandCleanUnloadFlowCells")]
    AwaitOnDemandCleanUnloadFlowCells,

    /// <summary>
    /// Instrument Application State, 'OnDemandCleanComplete'
    /// </summary>
    [EnumMember(Value = "OnDemandCleanComplete")]
    OnDemandCleanComplete,

    /// <summary>
    /// Instrument Application State, 'GeneralUnloadInstrumentProcessing'
    /// </summary>
    [EnumMember(Value = "GeneralUnloadInstrumentProcessing")]
    GeneralUnloadInstrumentProcessing,

    /// <summary>
    /// Instrument Application State, 'GeneralUnloadFlowCells'
    /// </summary>
    [EnumMember(Value = "GeneralUnloadFlowCells")]
    GeneralUnloadFlowCells,

    /// <summary>
    /// Instrument Application State, 'AwaitGeneralUnloadFlowCells'
    /// </summary>
    [EnumMember(Value = "AwaitGeneralUnloadFlowCells")]
    AwaitGeneralUnloadFlowCells,

    /// <summary>
    /// Instrument Application State, 'GeneralUnloadInstrumentComplete'
    /// </summary>
    [EnumMember(Value = "GeneralUnloadInstrumentComplete")]
    GeneralUnloadInstrumentComplete,


    /// <summary>
    /// Instrument Application State, 'GeneralUnloadReagentTrayProcessing'
    /// </summary>
    [EnumMember(Value = "GeneralUnloadReagentTrayProcessing")]
    GeneralUnloadReagentTrayProcessing,

    /// <summary>
    /// Instrument Application State, 'GeneralUnloadReagentTray'
    /// </summary>
    [EnumMember(Value = "GeneralUnloadReagentTray")]
    GeneralUnloadReagentTray,

    /// <summary>
    /// Instrument Application State, 'AwaitGeneralUnloadReagentTrayDoorUnlock'
    /// </summary>
    [EnumMember(Value = "AwaitGeneralUnloadReagentTrayDoorUnlock")]
    AwaitGeneralUnloadReagentTrayDoorUnlock,


    /// <summary>
    /// Instrument Application State, 'AwaitGeneralUnloadReagentTray'
    /// </summary>
    [EnumMember(Value = "AwaitGeneralUnloadReagentTray")]
    AwaitGeneralUnloadReagentTray,

    /// <summary>
    /// Instrument Application State, 'GeneralUnloadReagentTrayComplete'
    /// </summary>
    [EnumMember(Value = "GeneralUnloadReagentTrayComplete")]
    GeneralUnloadReagentTrayComplete,

    /// <summary>
    /// Instrument Application State, 'AwaitUnloadEmptyWaste'
    /// </summary>
    [EnumMember(Value = "AwaitUnloadEmptyWaste")]
    AwaitUnloadEmptyWaste,

    /// <summary>
    /// Instrument Application State, 'AwaitLoadCleaningTray'
    /// </summary>
    [EnumMember(Value = "AwaitLoadCleaningTray")]
    AwaitLoadCleaningTray,

    /// <summary>
    /// Instrument Application State, 'AwaitLoadCleaningFlowCells'
    /// </summary>
    [EnumMember(Value = "AwaitLoadCleaningFlowCells")]
    AwaitLoadCleaningFlowCells,

    /// <summary>
    /// Instrument Application State, 'AwaitLoadCleaningBottle'
    /// </summary>
    [EnumMember(Value = "AwaitLoadCleaningBottle")]
    AwaitLoadCleaningBottle,

    /// <summary>
    /// Instrument Application State, 'AwaitOnDemandCleanLoadBottle'
    /// </summary>
    [EnumMember(Value = "AwaitOnDemandCleanLoadBottle")]
    AwaitOnDemandCleanLoadBottle,
    [EnumMember(Value = "AwaitAutomatedScanControlHandler")]
    AwaitAutomatedScanControlHandler,
    [EnumMember(Value = "AwaitAutIntensity")]
    AwaitAutIntensity,
    [EnumMember(Value = "AwaitFovSelection2")]
    AwaitFovSelection2,
    [EnumMember(Value = "AwaitTissueFindAutofocus")]
    AwaitTissueFindAutofocus,
    [EnumMember(Value = "DebugWashTrayPresent1")]
    DebugWashTrayPresent1,
    [EnumMember(Value = "AwaitTrayPresentWash1")]
    AwaitTrayPresentWash1,
    [EnumMember(Value = "AwaitTrayPresentWash2")]
    AwaitTrayPresentWash2,
    [EnumMember(Value = "AwaitTrayPresentWash3")]
    AwaitTrayPresentWash3,
    [EnumMember(Value = "AwaitTrayPresentSsbBath1")]
    AwaitTrayPresentSsbBath1,
    [EnumMember(Value = "AwaitTrayPresentSsbBath2")]
    AwaitTrayPresentSsbBath2,
    [EnumMember(Value = "AwaitTrayPresentSsbBath3")]
    AwaitTrayPresentSsbBath3,
    [EnumMember(Value = "AwaitTrayPresentSsbBath4")]
    AwaitTrayPresentSsbBath4,
    [EnumMember(Value = "AwaitTrayPresentSsbBath5")]
    AwaitTrayPresentSsbBath5,
    [EnumMember(Value = "DebugSsbBathTrayPresent5")]
    DebugSsbBathTrayPresent5,
    [EnumMember(Value = "UnloadEmptyWasteDebug")]
    UnloadEmptyWasteDebug,
    [EnumMember(Value = "UnloadFlowCellsDebug")]
    UnloadFlowCellsDebug,
    [EnumMember(Value = "EndCleanSetup")]
    EndCleanSetup,
    [EnumMember(Value = "DebugWashUnloadEmptyWaste")]
    DebugWashUnloadEmptyWaste,
    [EnumMember(Value = "DebugWashUnloadFlowCells1")]
    DebugWashUnloadFlowCells1,

}
