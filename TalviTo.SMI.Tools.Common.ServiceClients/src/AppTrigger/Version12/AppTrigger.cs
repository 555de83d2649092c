/*
 * Defines a fixed, ordered set of named trigger values with no behaviour of its own, and marks
 * every member with EnumMember so serializers that honour that attribute can exchange it by name.
 * No member sets an explicit number, so each value is its position counted from zero. Renaming a
 * member changes its name on the wire, and inserting or reordering members shifts the integer of
 * every later member.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace TalviTo.SMI.Tools.Common.ServiceClients.AppTrigger.Version12;

/// <summary>
/// The underlying type is the default int, and with 113 members the values run from 0 to 112.
/// </summary>
public enum AppTrigger
{
    /// <summary>
    /// StartMachine is the first member, so its value is 0, which also equals default(AppTrigger);
    /// an unset field of this type therefore reads as StartMachine.
    /// </summary>
    [EnumMember]
    StartMachine,
    [EnumMember]
    StartCompleted,
    [EnumMember]
    Fault,
    [EnumMember]
    EnterIdle,
    [EnumMember]
    StartRunSetup,
    [EnumMember]
    ShowRunLanding,
    [EnumMember]
    ShowRunLandingWithCreate,
    [EnumMember]
    ShowRunLandingWithSearch,
    [EnumMember]
    ShowFlowcellCreate,
    [EnumMember]
    ShowFlowcellSearch,
    /// <summary>
    /// BeginRunProcessing is the eleventh member, so its value is 10; adding one member above it
    /// would make it 11.
    /// </summary>
    [EnumMember]
    BeginRunProcessing,
    [EnumMember]
    StartLoadInstrument,
    [EnumMember]
    StartEmptyWaste,
    [EnumMember]
    StartOpenWasteDoor,
    [EnumMember]
    StartRemoveWasteBottle,
    [EnumMember]
    StartLoadWasteBottle,
    [EnumMember]
    StartCheckWasteConnection,
    [EnumMember]
    StartCloseWasteDoor,
    [EnumMember]
    StartUserReconnectOpen,
    [EnumMember]
    StartUserReconnectClose,
    [EnumMember]
    StartLoadFlowCells,
    [EnumMember]
    StartUpperDoorOpenLoad,
    [EnumMember]
    StartNestClampOpenLoad,
    [EnumMember]
    StartFlowCellBarcodeScan,
    [EnumMember]
    StartValidateKnownBarcode,
    [EnumMember]
    StartUnknownBarcode,
    [EnumMember]
    StartFlowCellInsert,
    [EnumMember]
    StartNestClampCloseLoad,
    [EnumMember]
    StartReplaceBulkReagents,
    [EnumMember]
    StartRemoveBottles,
    [EnumMember]
    StartLoadBottles,
    [EnumMember]
    StartCloseUpperDoor,
    [EnumMember]
    StartConfirmRun,
    [EnumMember]
    StartAwaitConfirmRun,
    [EnumMember]
    StartDeckValidation,
    [EnumMember]
    StartAwaitDeckValidation,
    [EnumMember]
    StartReplaceReagentTray,
    [EnumMember]
    StartTrayDoorUnlock,
    [EnumMember]
    StartTrayDoorOpen,
    [EnumMember]
    StartTrayRemove,
    [EnumMember]
    StartTrayPresent,
    [EnumMember]
    StartValidateTrayType,
    [EnumMember]
    StartTrayRemoveInvalid,
    [EnumMember]
    StartTrayRemoveUsed,
    [EnumMember]
    StartTrayRemoveNotInserted,
    [EnumMember]
    StartTrayRemoveIncompatible,
    [EnumMember]
    StartTrayConfirmInefficient,
    [EnumMember]
    StartTrayDoorClose,
    [EnumMember]
    StartTrayCheck,
    [EnumMember]
    StartAwaitTrayCheck,
    [EnumMember]
    StartTissueFindScanSetupAcquire,
    [EnumMember]
    StartAwaitTissueFindScanSetupAcquire,
    [EnumMember]
    StartScanAreaSelection,
    [EnumMember]
    StartAwaitScanAreaSelection,
    [EnumMember]
    StartPreviewScan,
    [EnumMember]
    StartAwaitPreviewScan,
    [EnumMember]
    StartFovSelection,
    [EnumMember]
    StartAwaitFovSelection,
    [EnumMember]
    StartCycling,
    [EnumMember]
    StartAwaitCycling,
    /// <summary>
    /// StartCleanSetup is 60, and the members ending in Clean that follow are separate values from
    /// the similarly named members above, not aliases.
    /// </summary>
    [EnumMember]
    StartCleanSetup,
    [EnumMember]
    StartTrayDoorUnlockClean,
    [EnumMember]
    StartTrayDoorOpenClean,
    [EnumMember]
    StartTrayRemoveClean,
    [EnumMember]
    StartTrayRemoveInvalidClean,
    [EnumMember]
    StartTrayRemoveNotInsertedClean,
    [EnumMember]
    StartTrayPresentClean,
    [EnumMember]
    StartValidateTrayTypeClean,
    [EnumMember]
    StartTrayDoorCloseClean,
    [EnumMember]
    StartCleaning,
    [EnumMember]
    StartAwaitCleaning,
    /// <summary>
    /// The Unload suffix also marks distinct members: StartUnloadEmptyWaste is 71, while
    /// StartEmptyWaste is 12.
    /// </summary>
    [EnumMember]
    StartUnloadEmptyWaste,
    [EnumMember]
    StartOpenWasteDoorUnload,
    [EnumMember]
    StartRemoveWasteBottleUnload,
    [EnumMember]
    StartLoadWasteBottleUnload,
    [EnumMember]
    StartCheckWasteConnectionUnload,
    [EnumMember]
    StartCloseWasteDoorUnload,
    [EnumMember]
    StartUserReconnectOpenUnload,
    [EnumMember]
    StartUserReconnectCloseUnload,
    [EnumMember]
    StartUnloadFlowCells,
    [EnumMember]
    StartUpperDoorOpenUnload,
    [EnumMember]
    StartNestClampOpenUnload,
    [EnumMember]
    StartFlowCellRemoveUnload,
    [EnumMember]
    StartNestClampCloseUnload,
    [EnumMember]
    StartUpperDoorCloseUnload,
    [EnumMember]
    StartRunComplete,
    /// <summary>
    /// UnrecoverableError is 86, and each member from here on keeps that numbering only while
    /// nothing is inserted before it.
    /// </summary>
    [EnumMember]
    UnrecoverableError,
    [EnumMember]
    ErrorEvent,
    [EnumMember]
    AbortRun,
    [EnumMember]
    RecoverError,
    [EnumMember]
    RecoverErrorHdsRestart,
    [EnumMember]
    ResumeCycling,
    /// <summary>
    /// StopMachine is 92 and StopCompleted is 93.
    /// </summary>
    [EnumMember]
    StopMachine,
    [EnumMember]
    StopCompleted,
    /// <summary>
    /// This trailing run starts at 94, and adding new members after the last one leaves every
    /// existing number unchanged.
    /// </summary>
    [EnumMember]
    StartOnDemandCleanProcessing,
    [EnumMember]
    StartOnDemandCleanLoadInstrument,
    [EnumMember]
    StartOnDemandCleanLoadUpperDeck,
    [EnumMember]
    StartAwaitOnDemandCleanLoadUpperDeck,
    [EnumMember]
    StartOnDemandCleanLoadCleaningTray,
    [EnumMember]
    StartAwaitOnDemandCleanTrayDoorUnlock,
    [EnumMember]
    StartAwaitOnDemandCleanLoadCleaningTray,
    [EnumMember]
    StartOnDemandCleanEmptyWaste,
    [EnumMember]
    StartAwaitOnDemandCleanEmptyWaste,
    [EnumMember]
    StartOnDemandCleanAutomation,
    [EnumMember]
    StartAwaitOnDemandCleanAutomation,
    [EnumMember]
    StartOnDemandCleanUnloadInstrument,
    [EnumMember]
    StartOnDemandCleanUnloadFlowCells,
    [EnumMember]
    StartAwaitOnDemandCleanUnloadFlowCells,
    [EnumMember]
    StartOnDemandCleanComplete,
    [EnumMember]
    StartGeneralUnloadInstrumentProcessing,
    [EnumMember]
    StartGeneralUnloadFlowCells,
    [EnumMember]
    StartAwaitGeneralUnloadFlowCells,
    /// <summary>
    /// This is the last member, with value 112, so a cast from an int above 112 gives a value that
    /// matches no named member, and Enum.IsDefined returns false for it.
    /// </summary>
    [EnumMember]
    StartGeneralUnloadInstrumentComplete
}
