/*
 * Declares a fixed vocabulary of trigger values as a single enum with no logic of its own. Each
 * member carries an EnumMemberAttribute whose Value is exactly the member's own name, so
 * serializers that honor that attribute read and write these strings. The underlying integers come
 * from declaration order starting at zero. Both forms are therefore part of the contract. Editing
 * a Value string changes the text form. Inserting, removing or reordering members changes the
 * number of every member after the change.
 */
namespace TalviTo.SMI.Tools.Common.ServiceClients.AppTrigger.Version15;

using System.Runtime.Serialization;


/// <summary>
/// Only StartMachine has an explicit value, and each later member is the previous one plus one. A
/// member's number is therefore its zero-based position: 127 members numbered 0 to 126. C# allows
/// any int to be cast to this type, so a value outside that range can exist but matches no member
/// and has no EnumMember string.
/// </summary>
public enum AppTrigger
{
    /// <summary>
    /// The explicit 0 anchors the numbering and also makes StartMachine the default(AppTrigger)
    /// value. An uninitialized field of this type therefore holds StartMachine rather than a value
    /// outside the set. The missing space after '=' does not affect the string.
    /// </summary>
    [EnumMember(Value ="StartMachine")]
    StartMachine = 0,
    [EnumMember(Value = "StartCompleted")]
    StartCompleted,
    [EnumMember(Value = "Fault")]
    Fault,
    [EnumMember(Value = "EnterIdle")]
    EnterIdle,
    /// <summary>
    /// Worked number: counting StartMachine 0, StartCompleted 1, Fault 2 and EnterIdle 3 gives
    /// StartRunSetup the value 4. Adding any member above it would make it 5 and shift everything
    /// below as well.
    /// </summary>
    [EnumMember(Value = "StartRunSetup")]
    StartRunSetup,
    [EnumMember(Value = "ShowRunLanding")]
    ShowRunLanding,
    [EnumMember(Value = "ShowRunLandingWithCreate")]
    ShowRunLandingWithCreate,
    [EnumMember(Value = "ShowRunLandingWithSearch")]
    ShowRunLandingWithSearch,
    [EnumMember(Value = "ShowFlowcellCreate")]
    ShowFlowcellCreate,
    [EnumMember(Value = "ShowFlowcellSearch")]
    ShowFlowcellSearch,
    [EnumMember(Value = "BeginRunProcessing")]
    BeginRunProcessing,
    [EnumMember(Value = "StartLoadInstrument")]
    StartLoadInstrument,
    [EnumMember(Value = "StartEmptyWaste")]
    StartEmptyWaste,
    [EnumMember(Value = "StartOpenWasteDoor")]
    StartOpenWasteDoor,
    [EnumMember(Value = "StartRemoveWasteBottle")]
    StartRemoveWasteBottle,
    [EnumMember(Value = "StartLoadWasteBottle")]
    StartLoadWasteBottle,
    [EnumMember(Value = "StartCheckWasteConnection")]
    StartCheckWasteConnection,
    [EnumMember(Value = "StartCloseWasteDoor")]
    StartCloseWasteDoor,
    [EnumMember(Value = "StartUserReconnectOpen")]
    StartUserReconnectOpen,
    [EnumMember(Value = "StartUserReconnectClose")]
    StartUserReconnectClose,
    [EnumMember(Value = "StartLoadFlowCells")]
    StartLoadFlowCells,
    [EnumMember(Value = "StartUpperDoorOpenLoad")]
    StartUpperDoorOpenLoad,
    [EnumMember(Value = "StartNestClampOpenLoad")]
    StartNestClampOpenLoad,
    [EnumMember(Value = "StartFlowCellBarcodeScan")]
    StartFlowCellBarcodeScan,
    [EnumMember(Value = "StartValidateKnownBarcode")]
    StartValidateKnownBarcode,
    [EnumMember(Value = "StartUnknownBarcode")]
    StartUnknownBarcode,
    [EnumMember(Value = "StartFlowCellInsert")]
    StartFlowCellInsert,
    [EnumMember(Value = "StartNestClampCloseLoad")]
    StartNestClampCloseLoad,
    [EnumMember(Value = "StartReplaceBulkReagents")]
    StartReplaceBulkReagents,
    [EnumMember(Value = "StartRemoveBottles")]
    StartRemoveBottles,
    [EnumMember(Value = "StartLoadBottles")]
    StartLoadBottles,
    [EnumMember(Value = "StartBottleRemoveInvalid")]
    StartBottleRemoveInvalid,
    [EnumMember(Value = "StartBottleRemoveIncompatible")]
    StartBottleRemoveIncompatible,
    [EnumMember(Value = "StartBottleRemoveUsed")]
    StartBottleRemoveUsed,
    [EnumMember(Value = "StartCloseUpperDoor")]
    StartCloseUpperDoor,
    [EnumMember(Value = "StartConfirmRun")]
    StartConfirmRun,
    /// <summary>
    /// Start and StartAwait members sit side by side, such as StartConfirmRun at 35 and this one at
    /// 36. They are separate members with separate numbers and strings, and nothing in the enum
    /// links one to the other.
    /// </summary>
    [EnumMember(Value = "StartAwaitConfirmRun")]
    StartAwaitConfirmRun,
    [EnumMember(Value = "StartDeckValidation")]
    StartDeckValidation,
    [EnumMember(Value = "StartAwaitDeckValidation")]
    StartAwaitDeckValidation,
    [EnumMember(Value = "StartReplaceReagentTray")]
    StartReplaceReagentTray,
    [EnumMember(Value = "StartTrayDoorUnlock")]
    StartTrayDoorUnlock,
    [EnumMember(Value = "StartTrayDoorOpen")]
    StartTrayDoorOpen,
    [EnumMember(Value = "StartTrayRemove")]
    StartTrayRemove,
    [EnumMember(Value = "StartTrayPresent")]
    StartTrayPresent,
    [EnumMember(Value = "StartValidateTrayType")]
    StartValidateTrayType,
    [EnumMember(Value = "StartTrayRemoveInvalid")]
    StartTrayRemoveInvalid,
    [EnumMember(Value = "StartTrayRemoveUsed")]
    StartTrayRemoveUsed,
    [EnumMember(Value = "StartTrayRemoveNotInserted")]
    StartTrayRemoveNotInserted,
    [EnumMember(Value = "StartTrayRemoveIncompatible")]
    StartTrayRemoveIncompatible,
    [EnumMember(Value = "StartTrayConfirmInsufficient")]
    StartTrayConfirmInsufficient,
    [EnumMember(Value = "StartTrayConfirmLowCapacity")]
    StartTrayConfirmLowCapacity,
    [EnumMember(Value = "StartTrayDoorClose")]
    StartTrayDoorClose,
    [EnumMember(Value = "StartTissueFindScanSetupAcquire")]
    StartTissueFindScanSetupAcquire,
    [EnumMember(Value = "StartAwaitTissueFindScanSetupAcquire")]
    StartAwaitTissueFindScanSetupAcquire,
    [EnumMember(Value = "StartScanAreaSelection")]
    StartScanAreaSelection,
    [EnumMember(Value = "StartAwaitScanAreaSelection")]
    StartAwaitScanAreaSelection,
    [EnumMember(Value = "StartPreviewScan")]
    StartPreviewScan,
    [EnumMember(Value = "StartAwaitPreviewScan")]
    StartAwaitPreviewScan,
    [EnumMember(Value = "StartFovSelection")]
    StartFovSelection,
    [EnumMember(Value = "StartAwaitFovSelection")]
    StartAwaitFovSelection,
    [EnumMember(Value = "StartCycling")]
    StartCycling,
    [EnumMember(Value = "StartAwaitCycling")]
    StartAwaitCycling,
    [EnumMember(Value = "StartCleanSetup")]
    StartCleanSetup,
    /// <summary>
    /// Members ending in Clean, such as this one at 63, are distinct from their unsuffixed
    /// counterparts like StartTrayDoorUnlock at 40. A switch over this enum sees them as unrelated
    /// cases with different numbers and different serialized text.
    /// </summary>
    [EnumMember(Value = "StartTrayDoorUnlockClean")]
    StartTrayDoorUnlockClean,
    [EnumMember(Value = "StartTrayDoorOpenClean")]
    StartTrayDoorOpenClean,
    [EnumMember(Value = "StartTrayRemoveClean")]
    StartTrayRemoveClean,
    [EnumMember(Value = "StartTrayRemoveInvalidClean")]
    StartTrayRemoveInvalidClean,
    [EnumMember(Value = "StartTrayRemoveUsedClean")]
    StartTrayRemoveUsedClean,
    [EnumMember(Value = "StartTrayRemoveNotInsertedClean")]
    StartTrayRemoveNotInsertedClean,
    [EnumMember(Value = "StartTrayPresentClean")]
    StartTrayPresentClean,
    [EnumMember(Value = "StartValidateTrayTypeClean")]
    StartValidateTrayTypeClean,
    [EnumMember(Value = "StartTrayDoorCloseClean")]
    StartTrayDoorCloseClean,
    [EnumMember(Value = "StartCleaning")]
    StartCleaning,
    [EnumMember(Value = "StartAwaitCleaning")]
    StartAwaitCleaning,
    [EnumMember(Value = "StartUnloadEmptyWaste")]
    StartUnloadEmptyWaste,
    [EnumMember(Value = "StartOpenWasteDoorUnload")]
    StartOpenWasteDoorUnload,
    [EnumMember(Value = "StartRemoveWasteBottleUnload")]
    StartRemoveWasteBottleUnload,
    [EnumMember(Value = "StartLoadWasteBottleUnload")]
    StartLoadWasteBottleUnload,
    [EnumMember(Value = "StartCheckWasteConnectionUnload")]
    StartCheckWasteConnectionUnload,
    [EnumMember(Value = "StartCloseWasteDoorUnload")]
    StartCloseWasteDoorUnload,
    [EnumMember(Value = "StartUserReconnectOpenUnload")]
    StartUserReconnectOpenUnload,
    [EnumMember(Value = "StartUserReconnectCloseUnload")]
    StartUserReconnectCloseUnload,
    [EnumMember(Value = "StartUnloadFlowCells")]
    StartUnloadFlowCells,
    [EnumMember(Value = "StartAwaitUnloadFlowCells")]
    StartAwaitUnloadFlowCells,
    [EnumMember(Value = "StartRunComplete")]
    StartRunComplete,
    /// <summary>
    /// UnrecoverableError is 85 only because 85 members precede it. Its number, and those of the
    /// error and recovery members after it, move if anything earlier is added or removed.
    /// </summary>
    [EnumMember(Value = "UnrecoverableError")]
    UnrecoverableError,
    [EnumMember(Value = "ErrorEvent")]
    ErrorEvent,
    [EnumMember(Value = "AbortRun")]
    AbortRun,
    [EnumMember(Value = "RecoverError")]
    RecoverError,
    [EnumMember(Value = "StartRecoveringErrorDeckUserIntervention")]
    StartRecoveringErrorDeckUserIntervention,
    [EnumMember(Value = "StartAwaitRecoveringErrorDeckUserIntervention")]
    StartAwaitRecoveringErrorDeckUserIntervention,
    [EnumMember(Value = "StartRecoveringErrorTrayUserIntervention")]
    StartRecoveringErrorTrayUserIntervention,
    [EnumMember(Value = "StartAwaitRecoveringErrorTrayUserIntervention")]
    StartAwaitRecoveringErrorTrayUserIntervention,
    [EnumMember(Value = "StartRecoveringErrorWasteUserIntervention")]
    StartRecoveringErrorWasteUserIntervention,
    [EnumMember(Value = "StartAwaitRecoveringErrorWasteUserIntervention")]
    StartAwaitRecoveringErrorWasteUserIntervention,
    [EnumMember(Value = "StartRecoveringErrorDispatchResume")]
    StartRecoveringErrorDispatchResume,
    [EnumMember(Value = "RecoverErrorHdsRestart")]
    RecoverErrorHdsRestart,
    [EnumMember(Value = "ResumeCycling")]
    ResumeCycling,
    [EnumMember(Value = "StopMachine")]
    StopMachine,
    [EnumMember(Value = "StopCompleted")]
    StopCompleted,
    /// <summary>
    /// StartOnDemandCleanProcessing is 100. The OnDemandClean members that follow run consecutively
    /// up to StartOnDemandCleanComplete at 114, and then the GeneralUnload members begin at 115.
    /// </summary>
    [EnumMember(Value = "StartOnDemandCleanProcessing")]
    StartOnDemandCleanProcessing,
    [EnumMember(Value = "StartOnDemandCleanLoadInstrument")]
    StartOnDemandCleanLoadInstrument,
    [EnumMember(Value = "StartOnDemandCleanLoadUpperDeck")]
    StartOnDemandCleanLoadUpperDeck,
    [EnumMember(Value = "StartAwaitOnDemandCleanLoadUpperDeck")]
    StartAwaitOnDemandCleanLoadUpperDeck,
    [EnumMember(Value = "StartOnDemandCleanLoadCleaningTray")]
    StartOnDemandCleanLoadCleaningTray,
    [EnumMember(Value = "StartAwaitOnDemandCleanTrayDoorUnlock")]
    StartAwaitOnDemandCleanTrayDoorUnlock,
    [EnumMember(Value = "StartAwaitOnDemandCleanLoadCleaningTray")]
    StartAwaitOnDemandCleanLoadCleaningTray,
    [EnumMember(Value = "StartOnDemandCleanEmptyWaste")]
    StartOnDemandCleanEmptyWaste,
    [EnumMember(Value = "StartAwaitOnDemandCleanEmptyWaste")]
    StartAwaitOnDemandCleanEmptyWaste,
    [EnumMember(Value = "StartOnDemandCleanAutomation")]
    StartOnDemandCleanAutomation,
    [EnumMember(Value = "StartAwaitOnDemandCleanAutomation")]
    StartAwaitOnDemandCleanAutomation,
    [EnumMember(Value = "StartOnDemandCleanUnloadInstrument")]
    StartOnDemandCleanUnloadInstrument,
    [EnumMember(Value = "StartOnDemandCleanUnloadFlowCells")]
    StartOnDemandCleanUnloadFlowCells,
    [EnumMember(Value = "StartAwaitOnDemandCleanUnloadFlowCells")]
    StartAwaitOnDemandCleanUnloadFlowCells,
    [EnumMember(Value = "StartOnDemandCleanComplete")]
    StartOnDemandCleanComplete,
    [EnumMember(Value = "StartGeneralUnloadInstrumentProcessing")]
    StartGeneralUnloadInstrumentProcessing,
    [EnumMember(Value = "StartGeneralUnloadFlowCells")]
    StartGeneralUnloadFlowCells,
    [EnumMember(Value = "StartAwaitGeneralUnloadFlowCells")]
    StartAwaitGeneralUnloadFlowCells,
    [EnumMember(Value = "StartGeneralUnloadInstrumentComplete")]
    StartGeneralUnloadInstrumentComplete,
    [EnumMember(Value = "StartGeneralUnloadReagentTrayProcessing")]
    StartGeneralUnloadReagentTrayProcessing,
    [EnumMember(Value = "StartGeneralUnloadReagentTray")]
    StartGeneralUnloadReagentTray,
    [EnumMember(Value = "StartAwaitGeneralUnloadReagentTrayDoorUnlock")]
    StartAwaitGeneralUnloadReagentTrayDoorUnlock,
    [EnumMember(Value = "StartAwaitGeneralUnloadReagentTray")]
    StartAwaitGeneralUnloadReagentTray,
    [EnumMember(Value = "StartGeneralUnloadReagentTrayComplete")]
    StartGeneralUnloadReagentTrayComplete,
    /// <summary>
    /// StartAwaitUnloadEmptyWaste is 124, far from StartUnloadEmptyWaste at 74. Moving it up beside
    /// that member would renumber it and every member in between. Keeping it here leaves every
    /// existing number unchanged.
    /// </summary>
    [EnumMember(Value = "StartAwaitUnloadEmptyWaste")]
    StartAwaitUnloadEmptyWaste,
    [EnumMember(Value = "StartAwaitLoadCleaningTray")]
    StartAwaitLoadCleaningTray,
    /// <summary>
    /// CleanRetry is the last member, at 126. Appending new triggers after it keeps all current
    /// numbers and strings intact. The trailing comma lets a new member be added without editing
    /// this line.
    /// </summary>
    [EnumMember(Value = "CleanRetry")]
    CleanRetry,

}
