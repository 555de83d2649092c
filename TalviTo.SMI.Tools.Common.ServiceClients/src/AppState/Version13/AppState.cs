/*
 * Defines a closed set of 134 named application states, numbered 0 to 133 with no gaps, each
 * tagged with an EnumMember string that matches its member name exactly. The number is what a cast
 * or an integer encoding carries. The EnumMember text is what a serializer that honors the
 * attribute writes and reads, so changing either one changes the exchanged form of a state. The
 * states mostly come in runs that belong to one workflow: loading, waste handling, reagent tray
 * handling, scanning, cleaning, error recovery and unloading. Many steps have a matching Await
 * entry. The type only names states and does nothing to enforce which state may follow which.
 */
namespace TalviTo.SMI.Tools.Common.ServiceClients.AppState.Version13
{
    /// <summary>
    /// Every member has an explicit initializer, so moving lines around keeps every value. A new
    /// member written without an initializer gets the previous value plus one: placed after Idle
    /// (3), it would also be 4 and share RunSetup's value, and C# compiles duplicate enum values
    /// without complaint. Casting an int outside 0 to 133 still yields an AppState, just an unnamed
    /// one, and Enum.IsDefined is what tells a known value from an unknown one.
    /// </summary>
    public enum AppState
    {

        /// <summary>
        /// Value 0 makes this the default state, so an unassigned AppState field or
        /// default(AppState) reads as Initializing.
        /// </summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Initializing")]
        Initializing = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"Starting")]
        Starting = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"Running")]
        Running = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"Idle")]
        Idle = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"RunSetup")]
        RunSetup = 4,

        [System.Runtime.Serialization.EnumMember(Value = @"RunSetupLanding")]
        RunSetupLanding = 5,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitFlowCellCreate")]
        AwaitFlowCellCreate = 6,

        /// <summary>
        /// The wire text is spelled Flowcell here but FlowCell in AwaitFlowCellCreate just above. A
        /// case-sensitive match, such as Enum.Parse without ignoreCase, treats the two spellings as
        /// different text, so renaming either one changes what is exchanged.
        /// </summary>
        [System.Runtime.Serialization.EnumMember(Value = @"AwaitFlowcellSearch")]
        AwaitFlowcellSearch = 7,

        [System.Runtime.Serialization.EnumMember(Value = @"ProcessingRun")]
        ProcessingRun = 8,

        /// <summary>
        /// The matching Await state is AwaitLoadInstrument at 125, not 10, so adding one to this
        /// value does not find it.
        /// </summary>
        [System.Runtime.Serialization.EnumMember(Value = @"LoadInstrument")]
        LoadInstrument = 9,

        /// <summary>
        /// EmptyWaste through AwaitUserReconnectClose (10 to 17) is a waste sequence that repeats
        /// in the same order with an Unload suffix at 72 to 79. Each counterpart is therefore
        /// exactly 62 higher; for example, AwaitOpenWasteDoor 11 maps to AwaitOpenWasteDoorUnload
        /// 73.
        /// </summary>
        [System.Runtime.Serialization.EnumMember(Value = @"EmptyWaste")]
        EmptyWaste = 10,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitOpenWasteDoor")]
        AwaitOpenWasteDoor = 11,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitRemoveWasteBottle")]
        AwaitRemoveWasteBottle = 12,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitLoadWasteBottle")]
        AwaitLoadWasteBottle = 13,

        [System.Runtime.Serialization.EnumMember(Value = @"CheckWasteConnection")]
        CheckWasteConnection = 14,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitCloseWasteDoor")]
        AwaitCloseWasteDoor = 15,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitUserReconnectOpen")]
        AwaitUserReconnectOpen = 16,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitUserReconnectClose")]
        AwaitUserReconnectClose = 17,

        /// <summary>
        /// LoadFlowCells through AwaitNestClampCloseLoad (18 to 25) has no mirrored run elsewhere.
        /// The flow cell unload side appears only as three pairs:
        /// UnloadFlowCells/AwaitUnloadFlowCells (80, 81), the OnDemandClean pair (109, 110) and the
        /// General pair (113, 114).
        /// </summary>
        [System.Runtime.Serialization.EnumMember(Value = @"LoadFlowCells")]
        LoadFlowCells = 18,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitUpperDoorOpenLoad")]
        AwaitUpperDoorOpenLoad = 19,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitNestClampOpenLoad")]
        AwaitNestClampOpenLoad = 20,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitFlowCellBarcodeScan")]
        AwaitFlowCellBarcodeScan = 21,

        [System.Runtime.Serialization.EnumMember(Value = @"ValidateKnownBarcode")]
        ValidateKnownBarcode = 22,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitUnknownBarcode")]
        AwaitUnknownBarcode = 23,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitFlowCellInsert")]
        AwaitFlowCellInsert = 24,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitNestClampCloseLoad")]
        AwaitNestClampCloseLoad = 25,

        /// <summary>
        /// Bottle steps 26 to 31 are separate values and strings from the later LoadBottles (126)
        /// and AwaitCleanBottlesRemove/AwaitCleanBottlesLoad (128, 129) entries. A check against
        /// one group does not match the other.
        /// </summary>
        [System.Runtime.Serialization.EnumMember(Value = @"ReplaceBulkReagents")]
        ReplaceBulkReagents = 26,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitRemoveBottles")]
        AwaitRemoveBottles = 27,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitLoadBottles")]
        AwaitLoadBottles = 28,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitBottleRemoveInvalid")]
        AwaitBottleRemoveInvalid = 29,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitBottleRemoveIncompatible")]
        AwaitBottleRemoveIncompatible = 30,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitBottleRemoveUsed")]
        AwaitBottleRemoveUsed = 31,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitCloseUpperDoor")]
        AwaitCloseUpperDoor = 32,

        /// <summary>
        /// From here on, many action states are followed by an Await form one higher, such as
        /// ConfirmRun 33 with AwaitConfirmRun 34, and DeckValidation 35 with AwaitDeckValidation
        /// 36. The pairing exists only through position and initializer values, and nothing in the
        /// enum checks it.
        /// </summary>
        [System.Runtime.Serialization.EnumMember(Value = @"ConfirmRun")]
        ConfirmRun = 33,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitConfirmRun")]
        AwaitConfirmRun = 34,

        [System.Runtime.Serialization.EnumMember(Value = @"DeckValidation")]
        DeckValidation = 35,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitDeckValidation")]
        AwaitDeckValidation = 36,

        /// <summary>
        /// Tray steps 37 to 49 reappear with a Clean suffix at 61 to 69, but in a different order
        /// and with no counterparts for 46, 47 and 48. No fixed offset links the two runs:
        /// AwaitTrayDoorUnlock 38 maps to 61 (+23), while AwaitTrayPresent 41 maps to
        /// AwaitTrayPresentClean 67 (+26).
        /// </summary>
        [System.Runtime.Serialization.EnumMember(Value = @"ReplaceReagentTray")]
        ReplaceReagentTray = 37,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitTrayDoorUnlock")]
        AwaitTrayDoorUnlock = 38,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitTrayDoorOpen")]
        AwaitTrayDoorOpen = 39,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitTrayRemove")]
        AwaitTrayRemove = 40,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitTrayPresent")]
        AwaitTrayPresent = 41,

        [System.Runtime.Serialization.EnumMember(Value = @"ValidateTrayType")]
        ValidateTrayType = 42,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitTrayRemoveInvalid")]
        AwaitTrayRemoveInvalid = 43,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitTrayRemoveUsed")]
        AwaitTrayRemoveUsed = 44,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitTrayRemoveNotInserted")]
        AwaitTrayRemoveNotInserted = 45,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitTrayConfirmInsufficient")]
        AwaitTrayConfirmInsufficient = 46,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitTrayRemoveIncompatible")]
        AwaitTrayRemoveIncompatible = 47,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitTrayConfirmLowCapacity")]
        AwaitTrayConfirmLowCapacity = 48,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitTrayDoorClose")]
        AwaitTrayDoorClose = 49,

        [System.Runtime.Serialization.EnumMember(Value = @"TissueFindScanSetupAcquire")]
        TissueFindScanSetupAcquire = 50,

        /// <summary>
        /// This is a different member from AwaitingTissueFindScanSetupAcquire (121). The same
        /// Await/Awaiting split exists for PreviewScan (55 vs 122) and FovSelection (57 vs 123).
        /// Each spelling is its own number and its own string, so swapping one for the other
        /// changes the state that is exchanged.
        /// </summary>
        [System.Runtime.Serialization.EnumMember(Value = @"AwaitTissueFindScanSetupAcquire")]
        AwaitTissueFindScanSetupAcquire = 51,

        [System.Runtime.Serialization.EnumMember(Value = @"ScanAreaSelection")]
        ScanAreaSelection = 52,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitScanAreaSelection")]
        AwaitScanAreaSelection = 53,

        [System.Runtime.Serialization.EnumMember(Value = @"PreviewScan")]
        PreviewScan = 54,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitPreviewScan")]
        AwaitPreviewScan = 55,

        [System.Runtime.Serialization.EnumMember(Value = @"FovSelection")]
        FovSelection = 56,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitFovSelection")]
        AwaitFovSelection = 57,

        [System.Runtime.Serialization.EnumMember(Value = @"Cycling")]
        Cycling = 58,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitCycling")]
        AwaitCycling = 59,

        /// <summary>
        /// CleanSetup (60) through AwaitCleaning (71) is one cleaning run. The later CleanBegin,
        /// CleanRinse and AwaitClean entries (124 to 131) lie outside it, so a numeric range test
        /// such as 60 to 71 would not catch them.
        /// </summary>
        [System.Runtime.Serialization.EnumMember(Value = @"CleanSetup")]
        CleanSetup = 60,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitTrayDoorUnlockClean")]
        AwaitTrayDoorUnlockClean = 61,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitTrayDoorOpenClean")]
        AwaitTrayDoorOpenClean = 62,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitTrayRemoveClean")]
        AwaitTrayRemoveClean = 63,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitTrayRemoveInvalidClean")]
        AwaitTrayRemoveInvalidClean = 64,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitTrayRemoveUsedClean")]
        AwaitTrayRemoveUsedClean = 65,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitTrayRemoveNotInsertedClean")]
        AwaitTrayRemoveNotInsertedClean = 66,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitTrayPresentClean")]
        AwaitTrayPresentClean = 67,

        [System.Runtime.Serialization.EnumMember(Value = @"ValidateTrayTypeClean")]
        ValidateTrayTypeClean = 68,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitTrayDoorCloseClean")]
        AwaitTrayDoorCloseClean = 69,

        [System.Runtime.Serialization.EnumMember(Value = @"Cleaning")]
        Cleaning = 70,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitCleaning")]
        AwaitCleaning = 71,

        [System.Runtime.Serialization.EnumMember(Value = @"UnloadEmptyWaste")]
        UnloadEmptyWaste = 72,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitOpenWasteDoorUnload")]
        AwaitOpenWasteDoorUnload = 73,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitRemoveWasteBottleUnload")]
        AwaitRemoveWasteBottleUnload = 74,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitLoadWasteBottleUnload")]
        AwaitLoadWasteBottleUnload = 75,

        [System.Runtime.Serialization.EnumMember(Value = @"CheckWasteConnectionUnload")]
        CheckWasteConnectionUnload = 76,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitCloseWasteDoorUnload")]
        AwaitCloseWasteDoorUnload = 77,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitUserReconnectOpenUnload")]
        AwaitUserReconnectOpenUnload = 78,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitUserReconnectCloseUnload")]
        AwaitUserReconnectCloseUnload = 79,

        [System.Runtime.Serialization.EnumMember(Value = @"UnloadFlowCells")]
        UnloadFlowCells = 80,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitUnloadFlowCells")]
        AwaitUnloadFlowCells = 81,

        [System.Runtime.Serialization.EnumMember(Value = @"RunComplete")]
        RunComplete = 82,

        /// <summary>
        /// CriticalError through Faulted (83 to 94) holds the error handling states. The deck, tray
        /// and waste user-intervention kinds each pair a state with an Await form one higher:
        /// 86/87, 88/89 and 90/91.
        /// </summary>
        [System.Runtime.Serialization.EnumMember(Value = @"CriticalError")]
        CriticalError = 83,

        [System.Runtime.Serialization.EnumMember(Value = @"RecoveringError")]
        RecoveringError = 84,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitCyclingHDSRestart")]
        AwaitCyclingHDSRestart = 85,

        [System.Runtime.Serialization.EnumMember(Value = @"RecoveringErrorDeckUserIntervention")]
        RecoveringErrorDeckUserIntervention = 86,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitRecoveringErrorDeckUserIntervention")]
        AwaitRecoveringErrorDeckUserIntervention = 87,

        [System.Runtime.Serialization.EnumMember(Value = @"RecoveringErrorTrayUserIntervention")]
        RecoveringErrorTrayUserIntervention = 88,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitRecoveringErrorTrayUserIntervention")]
        AwaitRecoveringErrorTrayUserIntervention = 89,

        [System.Runtime.Serialization.EnumMember(Value = @"RecoveringErrorWasteUserIntervention")]
        RecoveringErrorWasteUserIntervention = 90,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitRecoveringErrorWasteUserIntervention")]
        AwaitRecoveringErrorWasteUserIntervention = 91,

        [System.Runtime.Serialization.EnumMember(Value = @"RecoveringErrorDispatchResume")]
        RecoveringErrorDispatchResume = 92,

        [System.Runtime.Serialization.EnumMember(Value = @"AbortingRun")]
        AbortingRun = 93,

        [System.Runtime.Serialization.EnumMember(Value = @"Faulted")]
        Faulted = 94,

        /// <summary>
        /// Stopping and Stopped (95, 96) sit between the error range and the on-demand clean range.
        /// Their numbers come from their initializers, not from this placement.
        /// </summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Stopping")]
        Stopping = 95,

        [System.Runtime.Serialization.EnumMember(Value = @"Stopped")]
        Stopped = 96,

        /// <summary>
        /// OnDemandCleanProcessing through OnDemandCleanComplete (97 to 111) is the on-demand clean
        /// path. Here AwaitOnDemandCleanTrayDoorUnlock (102) sits between
        /// OnDemandCleanLoadCleaningTray (101) and AwaitOnDemandCleanLoadCleaningTray (103), so
        /// that Await state is two higher, not one.
        /// </summary>
        [System.Runtime.Serialization.EnumMember(Value = @"OnDemandCleanProcessing")]
        OnDemandCleanProcessing = 97,

        [System.Runtime.Serialization.EnumMember(Value = @"OnDemandCleanLoadInstrument")]
        OnDemandCleanLoadInstrument = 98,

        [System.Runtime.Serialization.EnumMember(Value = @"OnDemandCleanLoadUpperDeck")]
        OnDemandCleanLoadUpperDeck = 99,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitOnDemandCleanLoadUpperDeck")]
        AwaitOnDemandCleanLoadUpperDeck = 100,

        [System.Runtime.Serialization.EnumMember(Value = @"OnDemandCleanLoadCleaningTray")]
        OnDemandCleanLoadCleaningTray = 101,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitOnDemandCleanTrayDoorUnlock")]
        AwaitOnDemandCleanTrayDoorUnlock = 102,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitOnDemandCleanLoadCleaningTray")]
        AwaitOnDemandCleanLoadCleaningTray = 103,

        [System.Runtime.Serialization.EnumMember(Value = @"OnDemandCleanEmptyWaste")]
        OnDemandCleanEmptyWaste = 104,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitOnDemandCleanEmptyWaste")]
        AwaitOnDemandCleanEmptyWaste = 105,

        [System.Runtime.Serialization.EnumMember(Value = @"OnDemandCleanAutomation")]
        OnDemandCleanAutomation = 106,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitOnDemandCleanAutomation")]
        AwaitOnDemandCleanAutomation = 107,

        [System.Runtime.Serialization.EnumMember(Value = @"OnDemandCleanUnloadInstrument")]
        OnDemandCleanUnloadInstrument = 108,

        [System.Runtime.Serialization.EnumMember(Value = @"OnDemandCleanUnloadFlowCells")]
        OnDemandCleanUnloadFlowCells = 109,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitOnDemandCleanUnloadFlowCells")]
        AwaitOnDemandCleanUnloadFlowCells = 110,

        [System.Runtime.Serialization.EnumMember(Value = @"OnDemandCleanComplete")]
        OnDemandCleanComplete = 111,

        /// <summary>
        /// Values 112 to 115 and 116 to 120 are two separate general unload paths, one for flow
        /// cells and one for the reagent tray. Each starts with a Processing state and ends with a
        /// Complete state, so code waiting for one path to finish must test that path's own
        /// Complete value.
        /// </summary>
        [System.Runtime.Serialization.EnumMember(Value = @"GeneralUnloadInstrumentProcessing")]
        GeneralUnloadInstrumentProcessing = 112,

        [System.Runtime.Serialization.EnumMember(Value = @"GeneralUnloadFlowCells")]
        GeneralUnloadFlowCells = 113,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitGeneralUnloadFlowCells")]
        AwaitGeneralUnloadFlowCells = 114,

        [System.Runtime.Serialization.EnumMember(Value = @"GeneralUnloadInstrumentComplete")]
        GeneralUnloadInstrumentComplete = 115,

        [System.Runtime.Serialization.EnumMember(Value = @"GeneralUnloadReagentTrayProcessing")]
        GeneralUnloadReagentTrayProcessing = 116,

        [System.Runtime.Serialization.EnumMember(Value = @"GeneralUnloadReagentTray")]
        GeneralUnloadReagentTray = 117,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitGeneralUnloadReagentTrayDoorUnlock")]
        AwaitGeneralUnloadReagentTrayDoorUnlock = 118,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitGeneralUnloadReagentTray")]
        AwaitGeneralUnloadReagentTray = 119,

        [System.Runtime.Serialization.EnumMember(Value = @"GeneralUnloadReagentTrayComplete")]
        GeneralUnloadReagentTrayComplete = 120,

        /// <summary>
        /// Values 121 to 133 follow the general unload range rather than sitting beside the states
        /// they relate to. Every number from 0 to 133 is taken, so a new member must take a value
        /// above 133 wherever its line is placed.
        /// </summary>
        [System.Runtime.Serialization.EnumMember(Value = @"AwaitingTissueFindScanSetupAcquire")]
        AwaitingTissueFindScanSetupAcquire = 121,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitingPreviewScan")]
        AwaitingPreviewScan = 122,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitingFovSelection")]
        AwaitingFovSelection = 123,

        [System.Runtime.Serialization.EnumMember(Value = @"CleanBegin")]
        CleanBegin = 124,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitLoadInstrument")]
        AwaitLoadInstrument = 125,

        [System.Runtime.Serialization.EnumMember(Value = @"LoadBottles")]
        LoadBottles = 126,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitCleanTrayRemove")]
        AwaitCleanTrayRemove = 127,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitCleanBottlesRemove")]
        AwaitCleanBottlesRemove = 128,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitCleanBottlesLoad")]
        AwaitCleanBottlesLoad = 129,

        [System.Runtime.Serialization.EnumMember(Value = @"CleanRinse")]
        CleanRinse = 130,

        [System.Runtime.Serialization.EnumMember(Value = @"AwaitCleanTrayPresent")]
        AwaitCleanTrayPresent = 131,

        /// <summary>
        /// LoginScreen (132) and ErrorScreen (133) are separate from CriticalError (83) and Faulted
        /// (94), with unrelated numbers and strings. A test for an error condition has to name each
        /// value it means.
        /// </summary>
        [System.Runtime.Serialization.EnumMember(Value = @"LoginScreen")]
        LoginScreen = 132,

        /// <summary>
        /// ErrorScreen holds the highest value, 133, so a member added after it without an
        /// initializer would get 134.
        /// </summary>
        [System.Runtime.Serialization.EnumMember(Value = @"ErrorScreen")]
        ErrorScreen = 133,
    }
}
