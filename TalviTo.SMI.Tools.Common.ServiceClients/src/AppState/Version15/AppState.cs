/*
 * Lists 136 application states as a plain enum with no logic of its own, each member tagged with
 * an EnumMember string so that a serializer that honours that attribute reads and writes the state
 * as text. No member is given an explicit number, so the integer codes follow declaration order,
 * from 0 for Initializing to 135 for ErrorScreen. Many states come as a pair of a base name and an
 * Await-prefixed name. Several steps appear again under Clean, Unload, OnDemandClean or
 * GeneralUnload variants, and each of these is a separate value. Changing a Value string alters
 * the text that is written and matched, and reordering members alters what a stored integer means.
 */
using System.Runtime.Serialization;

namespace TalviTo.SMI.Tools.Common.ServiceClients.AppState.Version15
{
    /// <summary>
    /// Each Value string here is spelled exactly like its member name. The text form and the C#
    /// name therefore agree. Renaming a member without keeping its old Value changes the serialized
    /// text, and strings written earlier would then no longer match any member.
    /// </summary>
    public enum AppState
    {
        /// <summary>
        /// Initializing has code 0, which is also default(AppState). An unset field, or a zero read
        /// from a numeric form, therefore shows up as Initializing rather than as a missing state.
        /// </summary>
        [EnumMember(Value = "Initializing")]
        Initializing,
        [EnumMember(Value = "Starting")]
        Starting,
        [EnumMember(Value = "Running")]
        Running,
        [EnumMember(Value = "Idle")]
        Idle,
        [EnumMember(Value = "RunSetup")]
        RunSetup,
        [EnumMember(Value = "RunSetupLanding")]
        RunSetupLanding,
        /// <summary>
        /// The casing of these two names differs: AwaitFlowCellCreate has a capital C in Cell,
        /// while AwaitFlowcellSearch at code 7 has a lower-case c. A serializer that compares
        /// case-sensitively would reject "AwaitFlowCellSearch", so both spellings must stay as
        /// written.
        /// </summary>
        [EnumMember(Value = "AwaitFlowCellCreate")]
        AwaitFlowCellCreate,
        [EnumMember(Value = "AwaitFlowcellSearch")]
        AwaitFlowcellSearch,
        [EnumMember(Value = "ProcessingRun")]
        ProcessingRun,
        /// <summary>
        /// LoadInstrument has code 9, but its Await form, AwaitLoadInstrument, sits far below with
        /// code 127. An Await member does not always directly follow its base member, so no code
        /// should derive one state from the other by adding one to its number.
        /// </summary>
        [EnumMember(Value = "LoadInstrument")]
        LoadInstrument,
        [EnumMember(Value = "EmptyWaste")]
        EmptyWaste,
        [EnumMember(Value = "AwaitOpenWasteDoor")]
        AwaitOpenWasteDoor,
        [EnumMember(Value = "AwaitRemoveWasteBottle")]
        AwaitRemoveWasteBottle,
        [EnumMember(Value = "AwaitLoadWasteBottle")]
        AwaitLoadWasteBottle,
        [EnumMember(Value = "CheckWasteConnection")]
        CheckWasteConnection,
        [EnumMember(Value = "AwaitCloseWasteDoor")]
        AwaitCloseWasteDoor,
        [EnumMember(Value = "AwaitUserReconnectOpen")]
        AwaitUserReconnectOpen,
        [EnumMember(Value = "AwaitUserReconnectClose")]
        AwaitUserReconnectClose,
        [EnumMember(Value = "LoadFlowCells")]
        LoadFlowCells,
        [EnumMember(Value = "AwaitUpperDoorOpenLoad")]
        AwaitUpperDoorOpenLoad,
        [EnumMember(Value = "AwaitNestClampOpenLoad")]
        AwaitNestClampOpenLoad,
        [EnumMember(Value = "AwaitFlowCellBarcodeScan")]
        AwaitFlowCellBarcodeScan,
        [EnumMember(Value = "ValidateKnownBarcode")]
        ValidateKnownBarcode,
        [EnumMember(Value = "AwaitUnknownBarcode")]
        AwaitUnknownBarcode,
        [EnumMember(Value = "AwaitFlowCellInsert")]
        AwaitFlowCellInsert,
        [EnumMember(Value = "AwaitNestClampCloseLoad")]
        AwaitNestClampCloseLoad,
        [EnumMember(Value = "ReplaceBulkReagents")]
        ReplaceBulkReagents,
        [EnumMember(Value = "AwaitRemoveBottles")]
        AwaitRemoveBottles,
        [EnumMember(Value = "AwaitLoadBottles")]
        AwaitLoadBottles,
        [EnumMember(Value = "AwaitBottleRemoveInvalid")]
        AwaitBottleRemoveInvalid,
        [EnumMember(Value = "AwaitBottleRemoveIncompatible")]
        AwaitBottleRemoveIncompatible,
        [EnumMember(Value = "AwaitBottleRemoveUsed")]
        AwaitBottleRemoveUsed,
        [EnumMember(Value = "AwaitCloseUpperDoor")]
        AwaitCloseUpperDoor,
        [EnumMember(Value = "ConfirmRun")]
        ConfirmRun,
        [EnumMember(Value = "AwaitConfirmRun")]
        AwaitConfirmRun,
        [EnumMember(Value = "DeckValidation")]
        DeckValidation,
        [EnumMember(Value = "AwaitDeckValidation")]
        AwaitDeckValidation,
        [EnumMember(Value = "ReplaceReagentTray")]
        ReplaceReagentTray,
        [EnumMember(Value = "AwaitTrayDoorUnlock")]
        AwaitTrayDoorUnlock,
        [EnumMember(Value = "AwaitTrayDoorOpen")]
        AwaitTrayDoorOpen,
        [EnumMember(Value = "AwaitTrayRemove")]
        AwaitTrayRemove,
        [EnumMember(Value = "AwaitTrayPresent")]
        AwaitTrayPresent,
        [EnumMember(Value = "ValidateTrayType")]
        ValidateTrayType,
        [EnumMember(Value = "AwaitTrayRemoveInvalid")]
        AwaitTrayRemoveInvalid,
        [EnumMember(Value = "AwaitTrayRemoveUsed")]
        AwaitTrayRemoveUsed,
        [EnumMember(Value = "AwaitTrayRemoveNotInserted")]
        AwaitTrayRemoveNotInserted,
        [EnumMember(Value = "AwaitTrayConfirmInsufficient")]
        AwaitTrayConfirmInsufficient,
        [EnumMember(Value = "AwaitTrayRemoveIncompatible")]
        AwaitTrayRemoveIncompatible,
        [EnumMember(Value = "AwaitTrayConfirmLowCapacity")]
        AwaitTrayConfirmLowCapacity,
        [EnumMember(Value = "AwaitTrayDoorClose")]
        AwaitTrayDoorClose,
        [EnumMember(Value = "TissueFindScanSetupAcquire")]
        TissueFindScanSetupAcquire,
        [EnumMember(Value = "AwaitTissueFindScanSetupAcquire")]
        AwaitTissueFindScanSetupAcquire,
        [EnumMember(Value = "ScanAreaSelection")]
        ScanAreaSelection,
        [EnumMember(Value = "AwaitScanAreaSelection")]
        AwaitScanAreaSelection,
        /// <summary>
        /// PreviewScan (54) and AwaitPreviewScan (55) are distinct from AwaitingPreviewScan (124)
        /// further down. The same holds for the TissueFindScanSetupAcquire and FovSelection pairs.
        /// Each of these serializes to its own string, so a check for one does not match the
        /// others.
        /// </summary>
        [EnumMember(Value = "PreviewScan")]
        PreviewScan,
        [EnumMember(Value = "AwaitPreviewScan")]
        AwaitPreviewScan,
        [EnumMember(Value = "FovSelection")]
        FovSelection,
        [EnumMember(Value = "AwaitFovSelection")]
        AwaitFovSelection,
        [EnumMember(Value = "Cycling")]
        Cycling,
        [EnumMember(Value = "AwaitCycling")]
        AwaitCycling,
        /// <summary>
        /// The Clean-suffixed tray states repeat the tray sequence above as separate values. For
        /// example, AwaitTrayRemove (42) and AwaitTrayRemoveClean (63) are unequal, so a switch
        /// that handles only the first will not see the second.
        /// </summary>
        [EnumMember(Value = "CleanSetup")]
        CleanSetup,
        [EnumMember(Value = "AwaitTrayDoorUnlockClean")]
        AwaitTrayDoorUnlockClean,
        [EnumMember(Value = "AwaitTrayDoorOpenClean")]
        AwaitTrayDoorOpenClean,
        [EnumMember(Value = "AwaitTrayRemoveClean")]
        AwaitTrayRemoveClean,
        [EnumMember(Value = "AwaitTrayRemoveInvalidClean")]
        AwaitTrayRemoveInvalidClean,
        [EnumMember(Value = "AwaitTrayRemoveUsedClean")]
        AwaitTrayRemoveUsedClean,
        [EnumMember(Value = "AwaitTrayRemoveNotInsertedClean")]
        AwaitTrayRemoveNotInsertedClean,
        [EnumMember(Value = "AwaitTrayPresentClean")]
        AwaitTrayPresentClean,
        [EnumMember(Value = "ValidateTrayTypeClean")]
        ValidateTrayTypeClean,
        [EnumMember(Value = "AwaitTrayDoorCloseClean")]
        AwaitTrayDoorCloseClean,
        [EnumMember(Value = "Cleaning")]
        Cleaning,
        [EnumMember(Value = "AwaitCleaning")]
        AwaitCleaning,
        /// <summary>
        /// The Unload-suffixed waste states mirror the earlier waste sequence with their own codes,
        /// from UnloadEmptyWaste (72) through AwaitUserReconnectCloseUnload (79).
        /// AwaitUnloadEmptyWaste, however, is declared much later with code 121.
        /// </summary>
        [EnumMember(Value = "UnloadEmptyWaste")]
        UnloadEmptyWaste,
        [EnumMember(Value = "AwaitOpenWasteDoorUnload")]
        AwaitOpenWasteDoorUnload,
        [EnumMember(Value = "AwaitRemoveWasteBottleUnload")]
        AwaitRemoveWasteBottleUnload,
        [EnumMember(Value = "AwaitLoadWasteBottleUnload")]
        AwaitLoadWasteBottleUnload,
        [EnumMember(Value = "CheckWasteConnectionUnload")]
        CheckWasteConnectionUnload,
        [EnumMember(Value = "AwaitCloseWasteDoorUnload")]
        AwaitCloseWasteDoorUnload,
        [EnumMember(Value = "AwaitUserReconnectOpenUnload")]
        AwaitUserReconnectOpenUnload,
        [EnumMember(Value = "AwaitUserReconnectCloseUnload")]
        AwaitUserReconnectCloseUnload,
        [EnumMember(Value = "UnloadFlowCells")]
        UnloadFlowCells,
        [EnumMember(Value = "AwaitUnloadFlowCells")]
        AwaitUnloadFlowCells,
        [EnumMember(Value = "RunComplete")]
        RunComplete,
        /// <summary>
        /// CriticalError (83), Faulted (94) and ErrorScreen (135) are three unrelated members,
        /// along with the RecoveringError family between them. Code that needs to detect any error
        /// state has to name each of them, because nothing in the enum groups them.
        /// </summary>
        [EnumMember(Value = "CriticalError")]
        CriticalError,
        [EnumMember(Value = "RecoveringError")]
        RecoveringError,
        [EnumMember(Value = "AwaitCyclingHDSRestart")]
        AwaitCyclingHDSRestart,
        [EnumMember(Value = "RecoveringErrorDeckUserIntervention")]
        RecoveringErrorDeckUserIntervention,
        [EnumMember(Value = "AwaitRecoveringErrorDeckUserIntervention")]
        AwaitRecoveringErrorDeckUserIntervention,
        [EnumMember(Value = "RecoveringErrorTrayUserIntervention")]
        RecoveringErrorTrayUserIntervention,
        [EnumMember(Value = "AwaitRecoveringErrorTrayUserIntervention")]
        AwaitRecoveringErrorTrayUserIntervention,
        [EnumMember(Value = "RecoveringErrorWasteUserIntervention")]
        RecoveringErrorWasteUserIntervention,
        [EnumMember(Value = "AwaitRecoveringErrorWasteUserIntervention")]
        AwaitRecoveringErrorWasteUserIntervention,
        [EnumMember(Value = "RecoveringErrorDispatchResume")]
        RecoveringErrorDispatchResume,
        [EnumMember(Value = "AbortingRun")]
        AbortingRun,
        [EnumMember(Value = "Faulted")]
        Faulted,
        [EnumMember(Value = "Stopping")]
        Stopping,
        [EnumMember(Value = "Stopped")]
        Stopped,
        /// <summary>
        /// The OnDemandClean members run from code 97 (OnDemandCleanProcessing) to 111
        /// (OnDemandCleanComplete). They are separate from both the Clean-suffixed tray states and
        /// the CleanBegin group declared later.
        /// </summary>
        [EnumMember(Value = "OnDemandCleanProcessing")]
        OnDemandCleanProcessing,
        [EnumMember(Value = "OnDemandCleanLoadInstrument")]
        OnDemandCleanLoadInstrument,
        [EnumMember(Value = "OnDemandCleanLoadUpperDeck")]
        OnDemandCleanLoadUpperDeck,
        [EnumMember(Value = "AwaitOnDemandCleanLoadUpperDeck")]
        AwaitOnDemandCleanLoadUpperDeck,
        [EnumMember(Value = "OnDemandCleanLoadCleaningTray")]
        OnDemandCleanLoadCleaningTray,
        [EnumMember(Value = "AwaitOnDemandCleanTrayDoorUnlock")]
        AwaitOnDemandCleanTrayDoorUnlock,
        [EnumMember(Value = "AwaitOnDemandCleanLoadCleaningTray")]
        AwaitOnDemandCleanLoadCleaningTray,
        [EnumMember(Value = "OnDemandCleanEmptyWaste")]
        OnDemandCleanEmptyWaste,
        [EnumMember(Value = "AwaitOnDemandCleanEmptyWaste")]
        AwaitOnDemandCleanEmptyWaste,
        [EnumMember(Value = "OnDemandCleanAutomation")]
        OnDemandCleanAutomation,
        [EnumMember(Value = "AwaitOnDemandCleanAutomation")]
        AwaitOnDemandCleanAutomation,
        [EnumMember(Value = "OnDemandCleanUnloadInstrument")]
        OnDemandCleanUnloadInstrument,
        [EnumMember(Value = "OnDemandCleanUnloadFlowCells")]
        OnDemandCleanUnloadFlowCells,
        [EnumMember(Value = "AwaitOnDemandCleanUnloadFlowCells")]
        AwaitOnDemandCleanUnloadFlowCells,
        [EnumMember(Value = "OnDemandCleanComplete")]
        OnDemandCleanComplete,
        /// <summary>
        /// The GeneralUnload members take codes 112 through 120. Their flow-cell and reagent-tray
        /// steps are separate values from UnloadFlowCells (80) and the tray states above.
        /// </summary>
        [EnumMember(Value = "GeneralUnloadInstrumentProcessing")]
        GeneralUnloadInstrumentProcessing,
        [EnumMember(Value = "GeneralUnloadFlowCells")]
        GeneralUnloadFlowCells,
        [EnumMember(Value = "AwaitGeneralUnloadFlowCells")]
        AwaitGeneralUnloadFlowCells,
        [EnumMember(Value = "GeneralUnloadInstrumentComplete")]
        GeneralUnloadInstrumentComplete,
        [EnumMember(Value = "GeneralUnloadReagentTrayProcessing")]
        GeneralUnloadReagentTrayProcessing,
        [EnumMember(Value = "GeneralUnloadReagentTray")]
        GeneralUnloadReagentTray,
        [EnumMember(Value = "AwaitGeneralUnloadReagentTrayDoorUnlock")]
        AwaitGeneralUnloadReagentTrayDoorUnlock,
        [EnumMember(Value = "AwaitGeneralUnloadReagentTray")]
        AwaitGeneralUnloadReagentTray,
        [EnumMember(Value = "GeneralUnloadReagentTrayComplete")]
        GeneralUnloadReagentTrayComplete,
        /// <summary>
        /// From here on, members follow none of the groupings above. Adding a new state after
        /// ErrorScreen keeps every existing code. Inserting one earlier shifts every later code up
        /// by one; for example, inserting one just before LoginScreen turns LoginScreen from 134
        /// into 135. Anything that stores or exchanges the integer would then read the wrong state.
        /// </summary>
        [EnumMember(Value = "AwaitUnloadEmptyWaste")]
        AwaitUnloadEmptyWaste,
        [EnumMember(Value = "AwaitLoadCleaningTray")]
        AwaitLoadCleaningTray,
        [EnumMember(Value = "AwaitingTissueFindScanSetupAcquire")]
        AwaitingTissueFindScanSetupAcquire,
        [EnumMember(Value = "AwaitingPreviewScan")]
        AwaitingPreviewScan,
        [EnumMember(Value = "AwaitingFovSelection")]
        AwaitingFovSelection,
        [EnumMember(Value = "CleanBegin")]
        CleanBegin,
        [EnumMember(Value = "AwaitLoadInstrument")]
        AwaitLoadInstrument,
        [EnumMember(Value = "LoadBottles")]
        LoadBottles,
        /// <summary>
        /// AwaitCleanTrayRemove (129) and AwaitTrayRemoveClean (63) differ only in word order, but
        /// they carry different strings and codes and never compare equal.
        /// </summary>
        [EnumMember(Value = "AwaitCleanTrayRemove")]
        AwaitCleanTrayRemove,
        [EnumMember(Value = "AwaitCleanBottlesRemove")]
        AwaitCleanBottlesRemove,
        [EnumMember(Value = "AwaitCleanBottlesLoad")]
        AwaitCleanBottlesLoad,
        [EnumMember(Value = "CleanRinse")]
        CleanRinse,
        [EnumMember(Value = "AwaitCleanTrayPresent")]
        AwaitCleanTrayPresent,
        /// <summary>
        /// LoginScreen (134) and ErrorScreen (135) are the last two members, so they hold the
        /// highest codes. Any range check based on the member count would have to change whenever a
        /// member is added.
        /// </summary>
        [EnumMember(Value = "LoginScreen")]
        LoginScreen,
        [EnumMember(Value = "ErrorScreen")]
        ErrorScreen,
    }
}
