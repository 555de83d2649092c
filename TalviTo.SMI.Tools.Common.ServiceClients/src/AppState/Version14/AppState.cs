/*
 * Defines the named application states that a service client exchanges as text. Each member
 * carries an EnumMember value, so serializers that honor that attribute read and write the Value
 * string rather than the integer. Every Value here is spelled exactly like its member name, so the
 * wire text and the C# identifier match. Members mostly come in pairs: an action state followed by
 * Await-prefixed states for the steps it waits on. Several step sequences are repeated with a
 * suffix such as Clean or Unload, which keeps each context distinct on the wire.
 */
using System.Runtime.Serialization;

namespace TalviTo.SMI.Tools.Common.ServiceClients.AppState.Version14
{
    /// <summary>
    /// Represents the possible states of the application
    /// </summary>
    public enum AppState
    {
        /// <summary>
        /// The first member gets the implicit integer 0, which is also the default of the type. A
        /// field or array element of this enum that is never assigned therefore reads as
        /// Initializing. Numbers after it rise by one in declaration order, so inserting a member
        /// anywhere shifts every later number. Only code that stores or sends the integer instead
        /// of the EnumMember string is affected by that shift.
        /// </summary>
        [EnumMember(Value = "Initializing")]
        Initializing,
        [EnumMember(Value = "Starting")]
        Starting,
        [EnumMember(Value = "Running")]
        Running,
        [EnumMember(Value = "Idle")]
        Idle,
        /// <summary>
        /// From here the members form step groups: run setup, flow cell lookup, waste, flow cell
        /// load, bulk reagents, deck validation, reagent tray, scan setup, and cycling. Each group
        /// typically opens with a state naming the step, followed by Await states for the
        /// individual waits inside it.
        /// </summary>
        [EnumMember(Value = "RunSetup")]
        RunSetup,
        [EnumMember(Value = "RunSetupLanding")]
        RunSetupLanding,
        [EnumMember(Value = "AwaitFlowCellCreate")]
        AwaitFlowCellCreate,
        /// <summary>
        /// The Value keeps the member's own casing, "Flowcell" rather than "FlowCell" as in
        /// AwaitFlowCellCreate. Text produced or compared elsewhere has to use this exact spelling
        /// to refer to this member.
        /// </summary>
        [EnumMember(Value = "AwaitFlowcellSearch")]
        AwaitFlowcellSearch,
        [EnumMember(Value = "ProcessingRun")]
        ProcessingRun,
        [EnumMember(Value = "LoadInstrument")]
        LoadInstrument,
        /// <summary>
        /// The waste-bottle sequence starts here and runs through AwaitUserReconnectClose. The same
        /// steps appear again later with an Unload suffix, as separate members with separate
        /// strings. Changing one sequence therefore does not change the other.
        /// </summary>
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
        /// <summary>
        /// The three removal waits after AwaitLoadBottles differ only in their final word (Invalid,
        /// Incompatible, Used). The reagent tray group below uses the same pattern.
        /// </summary>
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
        /// <summary>
        /// The tray removal and confirmation waits are separate members for each outcome, so each
        /// outcome is serialized as its own string. Removal has Invalid, Used, NotInserted and
        /// Incompatible; confirmation has Insufficient and LowCapacity.
        /// </summary>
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
        [EnumMember(Value = "PreviewScan")]
        PreviewScan,
        [EnumMember(Value = "AwaitPreviewScan")]
        AwaitPreviewScan,
        [EnumMember(Value = "FovSelection")]
        FovSelection,
        [EnumMember(Value = "AwaitFovSelection")]
        AwaitFovSelection,
        /// <summary>
        /// Implicit number example: Initializing is 0 and each following member adds one, so
        /// Cycling is 58. A client that reads the integer rather than the string depends on this
        /// position staying fixed.
        /// </summary>
        [EnumMember(Value = "Cycling")]
        Cycling,
        [EnumMember(Value = "AwaitCycling")]
        AwaitCycling,
        /// <summary>
        /// The Clean-suffixed tray states from here to AwaitTrayDoorCloseClean repeat part of the
        /// reagent tray sequence under new names. Each is a distinct member and string, not an
        /// alias of its unsuffixed counterpart.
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
        /// These states mirror the earlier waste sequence one for one, with Unload appended to each
        /// name and Value.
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
        /// Error handling states begin here. Besides CriticalError and RecoveringError, separate
        /// user-intervention pairs exist for deck, tray and waste, each with its own Await state.
        /// RecoveringErrorDispatchResume follows them; by implicit numbering CriticalError is 83.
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
        /// <summary>
        /// AbortingRun, Faulted, Stopping and Stopped are plain states with no Await partner in
        /// this enum.
        /// </summary>
        [EnumMember(Value = "AbortingRun")]
        AbortingRun,
        [EnumMember(Value = "Faulted")]
        Faulted,
        [EnumMember(Value = "Stopping")]
        Stopping,
        [EnumMember(Value = "Stopped")]
        Stopped,
        /// <summary>
        /// The on-demand clean flow keeps its own prefixed copies of the load, tray, waste,
        /// automation and unload steps. It ends with OnDemandCleanComplete, so it never reuses the
        /// run-time members for those steps.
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
        /// The general unload flow has two independent branches: flow cells and reagent tray. Each
        /// branch has its own Processing and Complete members.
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
        /// These Awaiting-prefixed members coexist with the Await-prefixed ones of the same stem
        /// declared earlier, such as AwaitTissueFindScanSetupAcquire. They have different names,
        /// numbers and Value strings, so a sender and a receiver must agree on which of the two is
        /// meant.
        /// </summary>
        [EnumMember(Value = "AwaitingTissueFindScanSetupAcquire")]
        AwaitingTissueFindScanSetupAcquire,
        [EnumMember(Value = "AwaitingPreviewScan")]
        AwaitingPreviewScan,
        [EnumMember(Value = "AwaitingFovSelection")]
        AwaitingFovSelection,
        /// <summary>
        /// The clean-related members from here to AwaitCleanTrayPresent are separate from the
        /// earlier Clean-suffixed tray states and from the OnDemandClean flow. Each carries its own
        /// string.
        /// </summary>
        [EnumMember(Value = "CleanBegin")]
        CleanBegin,
        [EnumMember(Value = "AwaitLoadInstrument")]
        AwaitLoadInstrument,
        [EnumMember(Value = "LoadBottles")]
        LoadBottles,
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
        /// LoginScreen and ErrorScreen come last. Adding members after ErrorScreen leaves every
        /// existing implicit number unchanged.
        /// </summary>
        [EnumMember(Value = "LoginScreen")]
        LoginScreen,
        /// <summary>
        /// ErrorScreen is the 134th member, so its implicit integer is 133.
        /// </summary>
        [EnumMember(Value = "ErrorScreen")]
        ErrorScreen,
    }
}
