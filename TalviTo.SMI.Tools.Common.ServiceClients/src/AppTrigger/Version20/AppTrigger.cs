namespace TalviTo.SMI.Tools.Common.ServiceClients.AppTrigger.Version20
{
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;

    /// <summary>
    /// Application trigger which instigates the state transition.
    /// </summary>
    public enum AppTrigger
    {
        /// <summary>
        /// The start machine
        /// </summary>
        [EnumMember]
        StartMachine,

        /// <summary>
        /// The start completed
        /// </summary>
        [EnumMember]
        StartCompleted,

        /// <summary>
        /// The fault
        /// </summary>
        [EnumMember]
        Fault,

        /// <summary>
        /// The enter idle
        /// </summary>
        [EnumMember]
        EnterIdle,

        /// <summary>
        /// The start run setup
        /// </summary>
        [EnumMember]
        StartRunSetup,

        /// <summary>
        /// The show run landing
        /// </summary>
        [EnumMember]
        ShowRunLanding,

        /// <summary>
        /// The show run landing with create
        /// </summary>
        [EnumMember]
        ShowRunLandingWithCreate,

        /// <summary>
        /// The show run landing with search
        /// </summary>
        [EnumMember]
        ShowRunLandingWithSearch,

        /// <summary>
        /// The show flowcell create
        /// </summary>
        [EnumMember]
        ShowFlowcellCreate,

        /// <summary>
        /// The show flowcell search
        /// </summary>
        [EnumMember]
        ShowFlowcellSearch,

        /// <summary>
        /// The begin run processing
        /// </summary>
        [EnumMember]
        BeginRunProcessing,

        /// <summary>
        /// The start load instrument
        /// </summary>
        [EnumMember]
        StartLoadInstrument,

        /// <summary>
        /// The start empty waste
        /// </summary>
        [EnumMember]
        StartEmptyWaste,

        /// <summary>
        /// The start open waste door
        /// </summary>
        [EnumMember]
        StartOpenWasteDoor,

        /// <summary>
        /// The start remove waste bottle
        /// </summary>
        [EnumMember]
        StartRemoveWasteBottle,

        /// <summary>
        /// The start load waste bottle
        /// </summary>
        [EnumMember]
        StartLoadWasteBottle,

        /// <summary>
        /// The start check waste connection
        /// </summary>
        [EnumMember]
        StartCheckWasteConnection,

        /// <summary>
        /// The start close waste door
        /// </summary>
        [EnumMember]
        StartCloseWasteDoor,

        /// <summary>
        /// The start user reconnect open
        /// </summary>
        [EnumMember]
        StartUserReconnectOpen,

        /// <summary>
        /// The start user reconnect close
        /// </summary>
        [EnumMember]
        StartUserReconnectClose,

        /// <summary>
        /// The start load flow cells
        /// </summary>
        [EnumMember]
        StartLoadFlowCells,

        /// <summary>
        /// The start upper door open load
        /// </summary>
        [EnumMember]
        StartUpperDoorOpenLoad,

        /// <summary>
        /// The start nest clamp open load
        /// </summary>
        [EnumMember]
        StartNestClampOpenLoad,

        /// <summary>
        /// The start flow cell barcode scan
        /// </summary>
        [EnumMember]
        StartFlowCellBarcodeScan,

        /// <summary>
        /// The start validate known barcode
        /// </summary>
        [EnumMember]
        StartValidateKnownBarcode,

        /// <summary>
        /// The start unknown barcode
        /// </summary>
        [EnumMember]
        StartUnknownBarcode,

        /// <summary>
        /// The start flow cell insert
        /// </summary>
        [EnumMember]
        StartFlowCellInsert,

        /// <summary>
        /// The start nest clamp close load
        /// </summary>
        [EnumMember]
        StartNestClampCloseLoad,

        /// <summary>
        /// The start replace bulk reagents
        /// </summary>
        [EnumMember]
        StartReplaceBulkReagents,

        /// <summary>
        /// The start remove bottles
        /// </summary>
        [EnumMember]
        StartRemoveBottles,

        /// <summary>
        /// The start load bottles
        /// </summary>
        [EnumMember]
        StartLoadBottles,

        /// <summary>
        /// The start bottle remove invalid
        /// </summary>
        [EnumMember]
        StartBottleRemoveInvalid,

        /// <summary>
        /// The start bottle remove incompatible
        /// </summary>
        [EnumMember]
        StartBottleRemoveIncompatible,

        /// <summary>
        /// The start bottle remove used
        /// </summary>
        [EnumMember]
        StartBottleRemoveUsed,

        /// <summary>
        /// The start close upper door
        /// </summary>
        [EnumMember]
        StartCloseUpperDoor,

        /// <summary>
        /// The start confirm run
        /// </summary>
        [EnumMember]
        StartConfirmRun,

        /// <summary>
        /// The start await confirm run
        /// </summary>
        [EnumMember]
        StartAwaitConfirmRun,

        /// <summary>
        /// The start deck validation
        /// </summary>
        [EnumMember]
        StartDeckValidation,

        /// <summary>
        /// The start await deck validation
        /// </summary>
        [EnumMember]
        StartAwaitDeckValidation,

        /// <summary>
        /// The start replace reagent tray
        /// </summary>
        [EnumMember]
        StartReplaceReagentTray,

        /// <summary>
        /// The start tray door unlock
        /// </summary>
        [EnumMember]
        StartTrayDoorUnlock,

        /// <summary>
        /// The start tray door open
        /// </summary>
        [EnumMember]
        StartTrayDoorOpen,

        /// <summary>
        /// The start tray remove
        /// </summary>
        [EnumMember]
        StartTrayRemove,

        /// <summary>
        /// The start tray present
        /// </summary>
        [EnumMember]
        StartTrayPresent,

        /// <summary>
        /// The start validate tray type
        /// </summary>
        [EnumMember]
        StartValidateTrayType,

        /// <summary>
        /// The start tray remove invalid
        /// </summary>
        [EnumMember]
        StartTrayRemoveInvalid,

        /// <summary>
        /// The start tray remove used
        /// </summary>
        [EnumMember]
        StartTrayRemoveUsed,

        /// <summary>
        /// The start tray remove not inserted
        /// </summary>
        [EnumMember]
        StartTrayRemoveNotInserted,

        /// <summary>
        /// The start tray remove incompatible
        /// </summary>
        [EnumMember]
        StartTrayRemoveIncompatible,

        /// <summary>
        /// The start tray confirm insufficient
        /// </summary>
        [EnumMember]
        StartTrayConfirmInsufficient,

        /// <summary>
        /// The start tray confirm low capacity
        /// </summary>
        [EnumMember]
        StartTrayConfirmLowCapacity,

        /// <summary>
        /// The start tray door close
        /// </summary>
        [EnumMember]
        StartTrayDoorClose,

        /// <summary>
        /// The start tissue find scan setup acquire
        /// </summary>
        [EnumMember]
        StartTissueFindScanSetupAcquire,

        /// <summary>
        /// The start await tissue find scan setup acquire
        /// </summary>
        [EnumMember]
        StartAwaitTissueFindScanSetupAcquire,

        /// <summary>
        /// The start scan area selection
        /// </summary>
        [EnumMember]
        StartScanAreaSelection,

        /// <summary>
        /// The start await scan area selection
        /// </summary>
        [EnumMember]
        StartAwaitScanAreaSelection,

        /// <summary>
        /// The start preview scan
        /// </summary>
        [EnumMember]
        StartPreviewScan,

        /// <summary>
        /// The start await preview scan
        /// </summary>
        [EnumMember]
        StartAwaitPreviewScan,

        /// <summary>
        /// The start fov selection
        /// </summary>
        [EnumMember]
        StartFovSelection,

        /// <summary>
        /// The start await fov selection
        /// </summary>
        [EnumMember]
        StartAwaitFovSelection,

        /// <summary>
        /// The start cycling
        /// </summary>
        [EnumMember]
        StartCycling,

        /// <summary>
        /// The start await cycling
        /// </summary>
        [EnumMember]
        StartAwaitCycling,

        /// <summary>
        /// The start clean setup
        /// </summary>
        [EnumMember]
        StartCleanSetup,

        /// <summary>
        /// The start tray door unlock clean
        /// </summary>
        [EnumMember]
        StartTrayDoorUnlockClean,

        /// <summary>
        /// The start tray door open clean
        /// </summary>
        [EnumMember]
        StartTrayDoorOpenClean,

        /// <summary>
        /// The start tray remove clean
        /// </summary>
        [EnumMember]
        StartTrayRemoveClean,

        /// <summary>
        /// The start tray remove invalid clean
        /// </summary>
        [EnumMember]
        StartTrayRemoveInvalidClean,

        /// <summary>
        /// The start tray remove used clean
        /// </summary>
        [EnumMember]
        StartTrayRemoveUsedClean,

        /// <summary>
        /// The start tray remove not inserted clean
        /// </summary>
        [EnumMember]
        StartTrayRemoveNotInsertedClean,

        /// <summary>
        /// The start tray present clean
        /// </summary>
        [EnumMember]
        StartTrayPresentClean,

        /// <summary>
        /// The start validate tray type clean
        /// </summary>
        [EnumMember]
        StartValidateTrayTypeClean,

        /// <summary>
        /// The start tray door close clean
        /// </summary>
        [EnumMember]
        StartTrayDoorCloseClean,

        /// <summary>
        /// The start cleaning
        /// </summary>
        [EnumMember]
        StartCleaning,

        /// <summary>
        /// The start await cleaning
        /// </summary>
        [EnumMember]
        StartAwaitCleaning,

        /// <summary>
        /// The start unload empty waste
        /// </summary>
        [EnumMember]
        StartUnloadEmptyWaste,

        /// <summary>
        /// The start open waste door unload
        /// </summary>
        [EnumMember]
        StartOpenWasteDoorUnload,

        /// <summary>
        /// The start remove waste bottle unload
        /// </summary>
        [EnumMember]
        StartRemoveWasteBottleUnload,

        /// <summary>
        /// The start load waste bottle unload
        /// </summary>
        [EnumMember]
        StartLoadWasteBottleUnload,

        /// <summary>
        /// The start check waste connection unload
        /// </summary>
        [EnumMember]
        StartCheckWasteConnectionUnload,

        /// <summary>
        /// The start close waste door unload
        /// </summary>
        [EnumMember]
        StartCloseWasteDoorUnload,

        /// <summary>
        /// The start user reconnect open unload
        /// </summary>
        [EnumMember]
        StartUserReconnectOpenUnload,

        /// <summary>
        /// The start user reconnect close unload
        /// </summary>
        [EnumMember]
        StartUserReconnectCloseUnload,

        /// <summary>
        /// The start unload flow cells
        /// </summary>
        [EnumMember]
        StartUnloadFlowCells,

        /// <summary>
        /// The start await unload flow cells
        /// </summary>
        [EnumMember]
        StartAwaitUnloadFlowCells,

        /// <summary>
        /// The start run complete
        /// </summary>
        [EnumMember]
        StartRunComplete,

        /// <summary>
        /// The unrecoverable error
        /// </summary>
        [EnumMember]
        UnrecoverableError,

        /// <summary>
        /// The error event
        /// </summary>
        [EnumMember]
        ErrorEvent,

        /// <summary>
        /// The abort run
        /// </summary>
        [EnumMember]
        AbortRun,

        /// <summary>
        /// The recover error
        /// </summary>
        [EnumMember]
        RecoverError,

        /// <summary>
        /// The start recovering error deck user intervention
        /// </summary>
        [EnumMember]
        StartRecoveringErrorDeckUserIntervention,

        /// <summary>
        /// The start await recovering error deck user intervention
        /// </summary>
        [EnumMember]
        StartAwaitRecoveringErrorDeckUserIntervention,

        /// <summary>
        /// The start recovering error tray user intervention
        /// </summary>
        [EnumMember]
        StartRecoveringErrorTrayUserIntervention,

        /// <summary>
        /// The start await recovering error tray user intervention
        /// </summary>
        [EnumMember]
        StartAwaitRecoveringErrorTrayUserIntervention,

        /// <summary>
        /// The start recovering error waste user intervention
        /// </summary>
        [EnumMember]
        StartRecoveringErrorWasteUserIntervention,

        /// <summary>
        /// The start await recovering error waste user intervention
        /// </summary>
        [EnumMember]
        StartAwaitRecoveringErrorWasteUserIntervention,

        /// <summary>
        /// The start recovering error dispatch resume
        /// </summary>
        [EnumMember]
        StartRecoveringErrorDispatchResume,

        /// <summary>
        /// The recover error HDS restart
        /// </summary>
        [EnumMember]
        RecoverErrorHdsRestart,

        /// <summary>
        /// The resume cycling
        /// </summary>
        [EnumMember]
        ResumeCycling,

        /// <summary>
        /// The stop machine
        /// </summary>
        [EnumMember]
        StopMachine,

        /// <summary>
        /// The stop completed
        /// </summary>
        [EnumMember]
        StopCompleted,

        /// <summary>
        /// The start on demand clean processing
        /// </summary>
        [EnumMember]
        StartOnDemandCleanProcessing,

        /// <summary>
        /// The start on demand clean load instrument
        /// </summary>
        [EnumMember]
        StartOnDemandCleanLoadInstrument,

        /// <summary>
        /// The start on demand clean load upper deck
        /// </summary>
        [EnumMember]
        StartOnDemandCleanLoadUpperDeck,

        /// <summary>
        /// The start await on demand clean load upper deck
        /// </summary>
        [EnumMember]
        StartAwaitOnDemandCleanLoadUpperDeck,

        /// <summary>
        /// The start on demand clean load cleaning tray
        /// </summary>
        [EnumMember]
        StartOnDemandCleanLoadCleaningTray,

        /// <summary>
        /// The start await on demand clean tray door unlock
        /// </summary>
        [EnumMember]
        StartAwaitOnDemandCleanTrayDoorUnlock,

        /// <summary>
        /// The start await on demand clean load cleaning tray
        /// </summary>
        [EnumMember]
        StartAwaitOnDemandCleanLoadCleaningTray,

        /// <summary>
        /// The start on demand clean empty waste
        /// </summary>
        [EnumMember]
        StartOnDemandCleanEmptyWaste,

        /// <summary>
        /// The start await on demand clean empty waste
        /// </summary>
        [EnumMember]
        StartAwaitOnDemandCleanEmptyWaste,

        /// <summary>
        /// The start on demand clean automation
        /// </summary>
        [EnumMember]
        StartOnDemandCleanAutomation,

        /// <summary>
        /// The start await on demand clean automation
        /// </summary>
        [EnumMember]
        StartAwaitOnDemandCleanAutomation,

        /// <summary>
        /// The start on demand clean unload instrument
        /// </summary>
        [EnumMember]
        StartOnDemandCleanUnloadInstrument,

        /// <summary>
        /// The start on demand clean unload flow cells
        /// </summary>
        [EnumMember]
        StartOnDemandCleanUnloadFlowCells,

        /// <summary>
        /// The start await on demand clean unload flow cells
        /// </summary>
        [EnumMember]
        StartAwaitOnDemandCleanUnloadFlowCells,

        /// <summary>
        /// The start on demand clean complete
        /// </summary>
        [EnumMember]
        StartOnDemandCleanComplete,

        /// <summary>
        /// The start general unload instrument processing
        /// </summary>
        [EnumMember]
        StartGeneralUnloadInstrumentProcessing,

        /// <summary>
        /// The start general unload flow cells
        /// </summary>
        [EnumMember]
        StartGeneralUnloadFlowCells,

        /// <summary>
        /// The start await general unload flow cells
        /// </summary>
        [EnumMember]
        StartAwaitGeneralUnloadFlowCells,

        /// <summary>
        /// The start general unload instrument complete
        /// </summary>
        [EnumMember]
        StartGeneralUnloadInstrumentComplete,

        /// <summary>
        /// The start general unload reagent tray processing
        /// </summary>
        [EnumMember]
        StartGeneralUnloadReagentTrayProcessing,

        /// <summary>
        /// The start general unload reagent tray
        /// </summary>
        [EnumMember]
        StartGeneralUnloadReagentTray,

        /// <summary>
        /// The start await general unload reagent tray door unlock
        /// </summary>
        [EnumMember]
        StartAwaitGeneralUnloadReagentTrayDoorUnlock,

        /// <summary>
        /// The start await general unload reagent tray
        /// </summary>
        [EnumMember]
        StartAwaitGeneralUnloadReagentTray,

        /// <summary>
        /// The start general unload reagent tray complete
        /// </summary>
        [EnumMember]
        StartGeneralUnloadReagentTrayComplete,

        /// <summary>
        /// The start await unload empty waste
        /// </summary>
        [EnumMember]
        StartAwaitUnloadEmptyWaste,

        /// <summary>
        /// The start await load cleaning tray
        /// </summary>
        [EnumMember]
        StartAwaitLoadCleaningTray,

        /// <summary>
        /// The start await load cleaning flow cells
        /// </summary>
        [EnumMember]
        StartAwaitLoadCleaningFlowCells,

        /// <summary>
        /// The start await load cleaning bottle
        /// </summary>
        [EnumMember]
        StartAwaitLoadCleaningBottle,

        /// <summary>
        /// The start await on demand clean load bottle
        /// </summary>
        [EnumMember]
        StartAwaitOnDemandCleanLoadBottle,
        [EnumMember]
        UnloadInstrument,
    }
}
