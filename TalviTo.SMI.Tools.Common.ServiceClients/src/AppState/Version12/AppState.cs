namespace TalviTo.SMI.Tools.Common.ServiceClients.AppState.Version12;

using System.Runtime.Serialization;

/// <summary>
/// Possible values for the application state.
/// </summary>
public enum AppState
{
    /// <summary>
    /// Application is loading.
    /// </summary>
    [EnumMember(Value = "Initializing")]
    Initializing,

    /// <summary>
    /// Application is starting.
    /// </summary>
    [EnumMember(Value = "Starting")]
    Starting,

    /// <summary>
    /// Application is running.
    /// </summary>
    [EnumMember(Value = "Running")]
    Running,

    /// <summary>
    /// Application is idle awaiting user input.
    /// </summary>
    [EnumMember(Value = "Idle")]
    Idle,

    /// <summary>
    /// App is in run setup start.
    /// </summary>
    [EnumMember(Value = "RunSetup")]
    RunSetup,

    /// <summary>
    /// App is displaying run setup preparation landing page.
    /// </summary>
    [EnumMember(Value = "RunSetupLanding")]
    RunSetupLanding,

    /// <summary>
    /// Awaiting selection from creation method screen.
    /// </summary>
    [EnumMember(Value = "AwaitFlowCellCreate")]
    AwaitFlowCellCreate,

    /// <summary>
    /// Awaiting selection of a set or private flow cell.
    /// </summary>
    [EnumMember(Value = "AwaitFlowcellSearch")]
    AwaitFlowcellSearch,

    /// <summary>
    /// Processing a run.
    /// </summary>
    [EnumMember(Value = "ProcessingRun")]
    ProcessingRun,

    /// <summary>
    /// Instrument is in a load instrument state.
    /// </summary>
    [EnumMember(Value = "LoadInstrument")]
    LoadInstrument,

    /// <summary>
    /// Waste is being emptied.
    /// </summary>
    [EnumMember(Value = "EmptyWaste")]
    EmptyWaste,

    /// <summary>
    /// Waste bottle door is unlocked and the door is open.
    /// </summary>
    [EnumMember(Value = "AwaitOpenWasteDoor")]
    AwaitOpenWasteDoor,

    /// <summary>
    /// Waste bottle has been removed.
    /// </summary>
    [EnumMember(Value = "AwaitRemoveWasteBottle")]
    AwaitRemoveWasteBottle,

    /// <summary>
    /// Waste bottle has been loaded.
    /// </summary>
    [EnumMember(Value = "AwaitLoadWasteBottle")]
    AwaitLoadWasteBottle,

    /// <summary>
    /// App is checking for the correct waste bottle tubing.
    /// </summary>
    [EnumMember(Value = "CheckWasteConnection")]
    CheckWasteConnection,

    /// <summary>
    /// The door is closed.
    /// </summary>
    [EnumMember(Value = "AwaitCloseWasteDoor")]
    AwaitCloseWasteDoor,

    /// <summary>
    /// The app is waiting for the user to reconnect the valve to the waste bottle.
    /// </summary>
    [EnumMember(Value = "AwaitUserReconnectOpen")]
    AwaitUserReconnectOpen,

    /// <summary>
    /// The app is waiting for the user to reconnect the valve to the cleaning buffer.
    /// </summary>
    [EnumMember(Value = "AwaitUserReconnectClose")]
    AwaitUserReconnectClose,

    /// <summary>
    /// The user has clicked the load flow cells button.
    /// </summary>
    [EnumMember(Value = "LoadFlowCells")]
    LoadFlowCells,

    /// <summary>
    /// The upper door is unlocked and open.
    /// </summary>
    [EnumMember(Value = "AwaitUpperDoorOpenLoad")]
    AwaitUpperDoorOpenLoad,

    /// <summary>
    /// The nest clamp is unlocked and open.
    /// </summary>
    [EnumMember(Value = "AwaitNestClampOpenLoad")]
    AwaitNestClampOpenLoad,

    /// <summary>
    /// The user has scanned the flow cell barcode.
    /// </summary>
    [EnumMember(Value = "AwaitFlowCellBarcodeScan")]
    AwaitFlowCellBarcodeScan,

    /// <summary>
    /// The UI is validating the barcode with the known barcodes.
    /// </summary>
    [EnumMember(Value = "ValidateKnownBarcode")]
    ValidateKnownBarcode,

    /// <summary>
    /// The barcode has not been recognized and is awaiting user input.
    /// </summary>
    [EnumMember(Value = "AwaitUnknownBarcode")]
    AwaitUnknownBarcode,

    /// <summary>
    /// The flow cell has been inserted.
    /// </summary>
    [EnumMember(Value = "AwaitFlowCellInsert")]
    AwaitFlowCellInsert,

    /// <summary>
    /// The flow cell has been clamped.
    /// </summary>
    [EnumMember(Value = "AwaitNestClampCloseLoad")]
    AwaitNestClampCloseLoad,

    /// <summary>
    /// The user is ready to replace the bottles (after an end bead check).
    /// </summary>
    [EnumMember(Value = "ReplaceBulkReagents")]
    ReplaceBulkReagents,

    /// <summary>
    /// The user has unlocked the door and the bottles have been removed.
    /// </summary>
    [EnumMember(Value = "AwaitRemoveBottles")]
    AwaitRemoveBottles,

    /// <summary>
    /// The new bottles have been loaded and the docks are engaged.
    /// </summary>
    [EnumMember(Value = "AwaitLoadBottles")]
    AwaitLoadBottles,

    /// <summary>
    /// The upper door has been closed.
    /// </summary>
    [EnumMember(Value = "AwaitCloseUpperDoor")]
    AwaitCloseUpperDoor,

    /// <summary>
    /// Update flow cell start time.
    /// </summary>
    [EnumMember(Value = "ConfirmRun")]
    ConfirmRun,

    /// <summary>
    /// Await confirm run complete.
    /// </summary>
    [EnumMember(Value = "AwaitConfirmRun")]
    AwaitConfirmRun,

    /// <summary>
    /// Deck Validation.
    /// </summary>
    [EnumMember(Value = "DeckValidation")]
    DeckValidation,

    /// <summary>
    /// Await deck validation complete.
    /// </summary>
    [EnumMember(Value = "AwaitDeckValidation")]
    AwaitDeckValidation,

    /// <summary>
    /// Tray is removed from DoorLocked state (running) until explicit flow cell run setup.
    /// </summary>
    [EnumMember(Value = "ReplaceReagentTray")]
    ReplaceReagentTray,

    /// <summary>
    /// Door locked state when running, existing tray (but not cleaning tray), and not in run setup.
    /// </summary>
    [EnumMember(Value = "AwaitTrayDoorUnlock")]
    AwaitTrayDoorUnlock,

    /// <summary>
    /// Door unlocked state with existing tray and not in run setup.
    /// </summary>
    [EnumMember(Value = "AwaitTrayDoorOpen")]
    AwaitTrayDoorOpen,

    /// <summary>
    /// App is waiting for the user to unlock the door and open it, and is ready for the tray to be not present.
    /// </summary>
    [EnumMember(Value = "AwaitTrayRemove")]
    AwaitTrayRemove,

    /// <summary>
    /// App is waiting for the user to load a tray.
    /// </summary>
    [EnumMember(Value = "AwaitTrayPresent")]
    AwaitTrayPresent,

    /// <summary>
    /// App is verifying the reagent tray type.
    /// </summary>
    [EnumMember(Value = "ValidateTrayType")]
    ValidateTrayType,

    /// <summary>
    /// App is waiting for the user to remove the invalid tray.
    /// </summary>
    [EnumMember(Value = "AwaitTrayRemoveInvalid")]
    AwaitTrayRemoveInvalid,

    /// <summary>
    /// App is waiting for the user to remove the already used tray.
    /// </summary>
    [EnumMember(Value = "AwaitTrayRemoveUsed")]
    AwaitTrayRemoveUsed,

    /// <summary>
    /// App is waiting for the user to remove the tray because it was not inserted properly or invalidated.
    /// </summary>
    [EnumMember(Value = "AwaitTrayRemoveNotInserted")]
    AwaitTrayRemoveNotInserted,

    /// <summary>
    /// App is waiting for the user to confirm the inefficient tray.
    /// </summary>
    [EnumMember(Value = "AwaitTrayConfirmInefficient")]
    AwaitTrayConfirmInefficient,

    /// <summary>
    /// App is waiting for the user to remove the tray because it is not compatible with the software version.
    /// </summary>
    [EnumMember(Value = "AwaitTrayRemoveIncompatible")]
    AwaitTrayRemoveIncompatible,

    /// <summary>
    /// App is waiting for the user to close the door.
    /// </summary>
    [EnumMember(Value = "AwaitTrayDoorClose")]
    AwaitTrayDoorClose,

    /// <summary>
    /// Nozzle presence check if needed.
    /// </summary>
    [EnumMember(Value = "TrayCheck")]
    TrayCheck,

    /// <summary>
    /// Awaiting nozzle presence hardware check.
    /// </summary>
    [EnumMember(Value = "AwaitTrayCheck")]
    AwaitTrayCheck,

    /// <summary>
    /// Tissue find scan setup and acquisition.
    /// </summary>
    [EnumMember(Value = "TissueFindScanSetupAcquire")]
    TissueFindScanSetupAcquire,

    /// <summary>
    /// Await tissue find scan setup and acquisition.
    /// </summary>
    [EnumMember(Value = "AwaitTissueFindScanSetupAcquire")]
    AwaitTissueFindScanSetupAcquire,

    /// <summary>
    /// Scan area selection.
    /// </summary>
    [EnumMember(Value = "ScanAreaSelection")]
    ScanAreaSelection,

    /// <summary>
    /// Await on scan area selection.
    /// </summary>
    [EnumMember(Value = "AwaitScanAreaSelection")]
    AwaitScanAreaSelection,

    /// <summary>
    /// Preview scan.
    /// </summary>
    [EnumMember(Value = "PreviewScan")]
    PreviewScan,

    /// <summary>
    /// Await preview scan.
    /// </summary>
    [EnumMember(Value = "AwaitPreviewScan")]
    AwaitPreviewScan,

    /// <summary>
    /// FOV Selection.
    /// </summary>
    [EnumMember(Value = "FovSelection")]
    FovSelection,

    /// <summary>
    /// Awaiting FOV Selection.
    /// </summary>
    [EnumMember(Value = "AwaitFovSelection")]
    AwaitFovSelection,

    /// <summary>
    /// Cycling.
    /// </summary>
    [EnumMember(Value = "Cycling")]
    Cycling,

    /// <summary>
    /// Awaiting Cycling Completion.
    /// </summary>
    [EnumMember(Value = "AwaitCycling")]
    AwaitCycling,

    /// <summary>
    /// Clean setup.
    /// </summary>
    [EnumMember(Value = "CleanSetup")]
    CleanSetup,

    /// <summary>
    /// Locked door with existing tray while in clean setup state.
    /// </summary>
    [EnumMember(Value = "AwaitTrayDoorUnlockClean")]
    AwaitTrayDoorUnlockClean,

    /// <summary>
    /// Unlocked, open door with existing tray while in clean setup.
    /// </summary>
    [EnumMember(Value = "AwaitTrayDoorOpenClean")]
    AwaitTrayDoorOpenClean,

    /// <summary>
    /// App is waiting for the user to remove the tray, tray in UI is not present.
    /// </summary>
    [EnumMember(Value = "AwaitTrayRemoveClean")]
    AwaitTrayRemoveClean,

    /// <summary>
    /// App is waiting for the user to remove the invalid tray, tray in UI is present.
    /// </summary>
    [EnumMember(Value = "AwaitTrayRemoveInvalidClean")]
    AwaitTrayRemoveInvalidClean,

    /// <summary>
    /// App is waiting for the user to remove the tray, tray in UI is present, tray is not inserted properly.
    /// </summary>
    [EnumMember(Value = "AwaitTrayRemoveNotInsertedClean")]
    AwaitTrayRemoveNotInsertedClean,

    /// <summary>
    /// App is waiting for the user to load a tray.
    /// </summary>
    [EnumMember(Value = "AwaitTrayPresentClean")]
    AwaitTrayPresentClean,

    /// <summary>
    /// App is verifying the reagent tray type.
    /// </summary>
    [EnumMember(Value = "ValidateTrayTypeClean")]
    ValidateTrayTypeClean,

    /// <summary>
    /// App is waiting for the user to close the door.
    /// </summary>
    [EnumMember(Value = "AwaitTrayDoorCloseClean")]
    AwaitTrayDoorCloseClean,

    /// <summary>
    /// Cleaning.
    /// </summary>
    [EnumMember(Value = "Cleaning")]
    Cleaning,

    /// <summary>
    /// Awaiting Cleaning Completion.
    /// </summary>
    [EnumMember(Value = "AwaitCleaning")]
    AwaitCleaning,

    /// <summary>
    /// Process of unloading: instrument still holds waste bottle and reservoir connected.
    /// </summary>
    [EnumMember(Value = "UnloadEmptyWaste")]
    UnloadEmptyWaste,

    /// <summary>
    /// App is unloading flowcells and has door unlocked.
    /// </summary>
    [EnumMember(Value = "AwaitOpenWasteDoorUnload")]
    AwaitOpenWasteDoorUnload,

    /// <summary>
    /// Waste bottle has been removed.
    /// </summary>
    [EnumMember(Value = "AwaitRemoveWasteBottleUnload")]
    AwaitRemoveWasteBottleUnload,

    /// <summary>
    /// Waste bottle has been loaded.
    /// </summary>
    [EnumMember(Value = "AwaitLoadWasteBottleUnload")]
    AwaitLoadWasteBottleUnload,

    /// <summary>
    /// App is checking for the correct waste bottle tubing.
    /// </summary>
    [EnumMember(Value = "CheckWasteConnectionUnload")]
    CheckWasteConnectionUnload,

    /// <summary>
    /// The door is closed.
    /// </summary>
    [EnumMember(Value = "AwaitCloseWasteDoorUnload")]
    AwaitCloseWasteDoorUnload,

    /// <summary>
    /// The app is waiting for the user to reconnect the valve to the waste bottle.
    /// </summary>
    [EnumMember(Value = "AwaitUserReconnectOpenUnload")]
    AwaitUserReconnectOpenUnload,

    /// <summary>
    /// The app is waiting for the user to reconnect the valve to the cleaning buffer.
    /// </summary>
    [EnumMember(Value = "AwaitUserReconnectCloseUnload")]
    AwaitUserReconnectCloseUnload,

    /// <summary>
    /// App is in unload flow cell state.
    /// </summary>
    [EnumMember(Value = "UnloadFlowCells")]
    UnloadFlowCells,

    /// <summary>
    /// The upper door is unlocked and open.
    /// </summary>
    [EnumMember(Value = "AwaitUpperDoorOpenUnload")]
    AwaitUpperDoorOpenUnload,

    /// <summary>
    /// The nest clamp is unlocked and open.
    /// </summary>
    [EnumMember(Value = "AwaitNestClampOpenUnload")]
    AwaitNestClampOpenUnload,

    /// <summary>
    /// App is waiting for user to remove flow cell.
    /// </summary>
    [EnumMember(Value = "AwaitFlowCellRemoveUnload")]
    AwaitFlowCellRemoveUnload,

    /// <summary>
    /// The nest clamp is closed.
    /// </summary>
    [EnumMember(Value = "AwaitNestClampCloseUnload")]
    AwaitNestClampCloseUnload,

    /// <summary>
    /// The upper door is closed.
    /// </summary>
    [EnumMember(Value = "AwaitUpperDoorCloseUnload")]
    AwaitUpperDoorCloseUnload,

    /// <summary>
    /// Run is complete.
    /// </summary>
    [EnumMember(Value = "RunComplete")]
    RunComplete,

    /// <summary>
    /// Critical error.
    /// </summary>
    [EnumMember(Value = "CriticalError")]
    CriticalError,

    /// <summary>
    /// Recovering from an error.
    /// </summary>
    [EnumMember(Value = "RecoveringError")]
    RecoveringError,

    /// <summary>
    /// Waiting for hds restart to complete.
    /// </summary>
    [EnumMember(Value = "AwaitCyclingHDSRestart")]
    AwaitCyclingHDSRestart,

    /// <summary>
    /// Aborting a processing run.
    /// </summary>
    [EnumMember(Value = "AbortingRun")]
    AbortingRun,

    /// <summary>
    /// Critical error with a faulted state, needs user interaction.
    /// </summary>
    [EnumMember(Value = "Faulted")]
    Faulted,

    /// <summary>
    /// App is in the stopping state.
    /// </summary>
    [EnumMember(Value = "Stopping")]
    Stopping,

    /// <summary>
    /// App is in the stopped state.
    /// </summary>
    [EnumMember(Value = "Stopped")]
    Stopped,

    /// <summary>
    /// App is in processing state.
    /// </summary>
    [EnumMember(Value = "OnDemandCleanProcessing")]
    OnDemandCleanProcessing,

    /// <summary>
    /// Instrument has been loaded.
    /// </summary>
    [EnumMember(Value = "OnDemandCleanLoadInstrument")]
    OnDemandCleanLoadInstrument,

    /// <summary>
    /// Load cleaning solution into upper deck manifold and purge.
    /// </summary>
    [EnumMember(Value = "OnDemandCleanLoadUpperDeck")]
    OnDemandCleanLoadUpperDeck,

    /// <summary>
    /// Awaiting responses for loading cleaning solution in upper deck manifold.
    /// </summary>
    [EnumMember(Value = "AwaitOnDemandCleanLoadUpperDeck")]
    AwaitOnDemandCleanLoadUpperDeck,

    /// <summary>
    /// Load cleaning tray.
    /// </summary>
    [EnumMember(Value = "OnDemandCleanLoadCleaningTray")]
    OnDemandCleanLoadCleaningTray,

    /// <summary>
    /// Door lock has been unlocked.
    /// </summary>
    [EnumMember(Value = "AwaitOnDemandCleanTrayDoorUnlock")]
    AwaitOnDemandCleanTrayDoorUnlock,

    /// <summary>
    /// Door open; present tray confirmed.
    /// </summary>
    [EnumMember(Value = "AwaitOnDemandCleanLoadCleaningTray")]
    AwaitOnDemandCleanLoadCleaningTray,

    /// <summary>
    /// Empty waste containers and reset cleaning bottles.
    /// </summary>
    [EnumMember(Value = "OnDemandCleanEmptyWaste")]
    OnDemandCleanEmptyWaste,

    /// <summary>
    /// Ready for next step in waiting for user input.
    /// </summary>
    [EnumMember(Value = "AwaitOnDemandCleanEmptyWaste")]
    AwaitOnDemandCleanEmptyWaste,

    /// <summary>
    /// Starting Clean.
    /// </summary>
    [EnumMember(Value = "OnDemandCleanAutomation")]
    OnDemandCleanAutomation,

    /// <summary>
    /// Awaiting responses for on-demand clean.
    /// </summary>
    [EnumMember(Value = "AwaitOnDemandCleanAutomation")]
    AwaitOnDemandCleanAutomation,

    /// <summary>
    /// On-demand clean complete and awaiting unloading instrument.
    /// </summary>
    [EnumMember(Value = "OnDemandCleanUnloadInstrument")]
    OnDemandCleanUnloadInstrument,

    /// <summary>
    /// Beginning to acquire flow cells.
    /// </summary>
    [EnumMember(Value = "OnDemandCleanUnloadFlowCells")]
    OnDemandCleanUnloadFlowCells,

    /// <summary>
    /// Awaiting acquisition of flow cells.
    /// </summary>
    [EnumMember(Value = "AwaitOnDemandCleanUnloadFlowCells")]
    AwaitOnDemandCleanUnloadFlowCells,

    /// <summary>
    /// Await OnDemand clean complete.
    /// </summary>
    [EnumMember(Value = "OnDemandCleanComplete")]
    OnDemandCleanComplete,

    /// <summary>
    /// Begin process of unloading instrument.
    /// </summary>
    [EnumMember(Value = "GeneralUnloadInstrumentProcessing")]
    GeneralUnloadInstrumentProcessing,

    /// <summary>
    /// Unload flow cell.
    /// </summary>
    [EnumMember(Value = "GeneralUnloadFlowCells")]
    GeneralUnloadFlowCells,

    /// <summary>
    /// Await flow cell unload.
    /// </summary>
    [EnumMember(Value = "AwaitGeneralUnloadFlowCells")]
    AwaitGeneralUnloadFlowCells,

    /// <summary>
    /// General unload complete.
    /// </summary>
    [EnumMember(Value = "GeneralUnloadInstrumentComplete")]
    GeneralUnloadInstrumentComplete,
    [EnumMember(Value = "AwaitLoadInstrumentAutomation")]
    AwaitLoadInstrumentAutomation,
    [EnumMember(Value = "AwaitLoadBottlesAutomation")]
    AwaitLoadBottlesAutomation,
    [EnumMember(Value = "AwaitCleanSetupAutomation")]
    AwaitCleanSetupAutomation,
    [EnumMember(Value = "AwaitUnloadEmptyWasteAutomation")]
    AwaitUnloadEmptyWasteAutomation,
    [EnumMember(Value = "AwaitFlushCycleRemoveTray")]
    AwaitFlushCycleRemoveTray,
    [EnumMember(Value = "AwaitFlushCycleTrayNotInserted")]
    AwaitFlushCycleTrayNotInserted,
    [EnumMember(Value = "AwaitFlushCycleAcceptTray")]
    AwaitFlushCycleAcceptTray,
    [EnumMember(Value = "AwaitFlushCycleAcceptFlush")]
    AwaitFlushCycleAcceptFlush,
    [EnumMember(Value = "AwaitFlushCycleInvalidTray")]
    AwaitFlushCycleInvalidTray,
}
