/*
 * Names each application state as an integer from 0 through 97, with each member tagged by an
 * EnumMember string identical to its own name, so serializers that honor EnumMember read and write
 * the member name as text. The IAppStateEnumVersion methods pass plain ints instead of this enum,
 * so these numbers are what crosses that interface; for example, the default of 0 that
 * GetValueFromString documents is Initializing here. Every value is written out explicitly, so
 * reordering the members keeps their numbers. Renumbering a member would change the meaning of any
 * int already stored or sent for it.
 */
namespace TalviTo.SMI.Tools.Common.ServiceClients.AppState.Version11
{
    #pragma warning disable 1591
    using System.Runtime.Serialization;

    /// <summary>
    /// The enum has no Flags attribute, so each value stands for exactly one state and values are
    /// never combined. The values run from 0 to 97 with no gaps. Casting any other int to this type
    /// is legal in C# but matches no member.
    /// </summary>
    public enum AppState
    {
        /// <summary>
        /// Zero is also default(AppState), so an unset field of this type reads as Initializing,
        /// the same fallback the interface documents for GetValueFromString.
        /// </summary>
        [EnumMember(Value = @"Initializing")]
        Initializing = 0,
        [EnumMember(Value = @"Starting")]
        Starting = 1,
        [EnumMember(Value = @"Running")]
        Running = 2,
        /// <summary>
        /// GetIdle on the interface is documented to return the int of this member, 3.
        /// </summary>
        [EnumMember(Value = @"Idle")]
        Idle = 3,
        [EnumMember(Value = @"RunSetup")]
        RunSetup = 4,
        [EnumMember(Value = @"RunSetupLanding")]
        RunSetupLanding = 5,
        [EnumMember(Value = @"AwaitFlowCellCreate")]
        AwaitFlowCellCreate = 6,
        /// <summary>
        /// The serialized text is exactly "AwaitFlowcellSearch", with a lowercase c, unlike the
        /// capitalized "AwaitFlowCellCreate" above it. String lookups must use this exact spelling.
        /// </summary>
        [EnumMember(Value = @"AwaitFlowcellSearch")]
        AwaitFlowcellSearch = 7,
        [EnumMember(Value = @"ProcessingRun")]
        ProcessingRun = 8,
        [EnumMember(Value = @"LoadInstrument")]
        LoadInstrument = 9,
        [EnumMember(Value = @"EmptyWaste")]
        EmptyWaste = 10,
        [EnumMember(Value = @"AwaitOpenWasteDoor")]
        AwaitOpenWasteDoor = 11,
        [EnumMember(Value = @"AwaitRemoveWasteBottle")]
        AwaitRemoveWasteBottle = 12,
        [EnumMember(Value = @"AwaitLoadWasteBottle")]
        AwaitLoadWasteBottle = 13,
        [EnumMember(Value = @"CheckWasteConnection")]
        CheckWasteConnection = 14,
        [EnumMember(Value = @"AwaitCloseWasteDoor")]
        AwaitCloseWasteDoor = 15,
        [EnumMember(Value = @"AwaitUserReconnectOpen")]
        AwaitUserReconnectOpen = 16,
        [EnumMember(Value = @"AwaitUserReconnectClose")]
        AwaitUserReconnectClose = 17,
        [EnumMember(Value = @"LoadFlowCells")]
        LoadFlowCells = 18,
        [EnumMember(Value = @"AwaitUpperDoorOpenLoad")]
        AwaitUpperDoorOpenLoad = 19,
        [EnumMember(Value = @"AwaitNestClampOpenLoad")]
        AwaitNestClampOpenLoad = 20,
        [EnumMember(Value = @"AwaitFlowCellBarcodeScan")]
        AwaitFlowCellBarcodeScan = 21,
        [EnumMember(Value = @"ValidateKnownBarcode")]
        ValidateKnownBarcode = 22,
        [EnumMember(Value = @"AwaitUnknownBarcode")]
        AwaitUnknownBarcode = 23,
        [EnumMember(Value = @"AwaitFlowCellInsert")]
        AwaitFlowCellInsert = 24,
        [EnumMember(Value = @"AwaitNestClampCloseLoad")]
        AwaitNestClampCloseLoad = 25,
        [EnumMember(Value = @"ReplaceBulkReagents")]
        ReplaceBulkReagents = 26,
        [EnumMember(Value = @"AwaitRemoveBottles")]
        AwaitRemoveBottles = 27,
        [EnumMember(Value = @"AwaitLoadBottles")]
        AwaitLoadBottles = 28,
        [EnumMember(Value = @"AwaitCloseUpperDoor")]
        AwaitCloseUpperDoor = 29,
        [EnumMember(Value = @"ConfirmRun")]
        ConfirmRun = 30,
        [EnumMember(Value = @"AwaitConfirmRun")]
        AwaitConfirmRun = 31,
        [EnumMember(Value = @"DeckValidation")]
        DeckValidation = 32,
        [EnumMember(Value = @"AwaitDeckValidation")]
        AwaitDeckValidation = 33,
        [EnumMember(Value = @"ReplaceReagentTray")]
        ReplaceReagentTray = 34,
        [EnumMember(Value = @"AwaitTrayDoorOpen")]
        AwaitTrayDoorOpen = 35,
        /// <summary>
        /// The tray members from 35 to 44 have Clean counterparts from 58 to 64 with different
        /// numbers. AwaitTrayRemove is 36, while AwaitTrayRemoveClean is 59.
        /// </summary>
        [EnumMember(Value = @"AwaitTrayRemove")]
        AwaitTrayRemove = 36,
        [EnumMember(Value = @"AwaitTrayPresent")]
        AwaitTrayPresent = 37,
        [EnumMember(Value = @"ValidateTrayType")]
        ValidateTrayType = 38,
        [EnumMember(Value = @"AwaitTrayRemoveInvalid")]
        AwaitTrayRemoveInvalid = 39,
        [EnumMember(Value = @"AwaitTrayRemoveUsed")]
        AwaitTrayRemoveUsed = 40,
        [EnumMember(Value = @"AwaitTrayRemoveNotInserted")]
        AwaitTrayRemoveNotInserted = 41,
        [EnumMember(Value = @"AwaitTrayConfirmInefficient")]
        AwaitTrayConfirmInefficient = 42,
        [EnumMember(Value = @"AwaitTrayRemoveIncompatible")]
        AwaitTrayRemoveIncompatible = 43,
        [EnumMember(Value = @"AwaitTrayDoorClose")]
        AwaitTrayDoorClose = 44,
        [EnumMember(Value = @"TrayCheck")]
        TrayCheck = 45,
        [EnumMember(Value = @"AwaitTrayCheck")]
        AwaitTrayCheck = 46,
        [EnumMember(Value = @"TissueFindScanSetupAcquire")]
        TissueFindScanSetupAcquire = 47,
        [EnumMember(Value = @"AwaitTissueFindScanSetupAcquire")]
        AwaitTissueFindScanSetupAcquire = 48,
        [EnumMember(Value = @"ScanAreaSelection")]
        ScanAreaSelection = 49,
        [EnumMember(Value = @"AwaitScanAreaSelection")]
        AwaitScanAreaSelection = 50,
        [EnumMember(Value = @"PreviewScan")]
        PreviewScan = 51,
        [EnumMember(Value = @"AwaitPreviewScan")]
        AwaitPreviewScan = 52,
        [EnumMember(Value = @"FovSelection")]
        FovSelection = 53,
        [EnumMember(Value = @"AwaitFovSelection")]
        AwaitFovSelection = 54,
        [EnumMember(Value = @"Cycling")]
        Cycling = 55,
        [EnumMember(Value = @"AwaitCycling")]
        AwaitCycling = 56,
        [EnumMember(Value = @"CleanSetup")]
        CleanSetup = 57,
        /// <summary>
        /// A Clean-suffixed state never equals its plain counterpart. A check that compares against
        /// 36 does not match 59, which is the value GetAwaitTrayRemoveClean is documented to
        /// return.
        /// </summary>
        [EnumMember(Value = @"AwaitTrayDoorOpenClean")]
        AwaitTrayDoorOpenClean = 58,
        [EnumMember(Value = @"AwaitTrayRemoveClean")]
        AwaitTrayRemoveClean = 59,
        [EnumMember(Value = @"AwaitTrayRemoveInvalidClean")]
        AwaitTrayRemoveInvalidClean = 60,
        [EnumMember(Value = @"AwaitTrayRemoveNotInsertedClean")]
        AwaitTrayRemoveNotInsertedClean = 61,
        [EnumMember(Value = @"AwaitTrayPresentClean")]
        AwaitTrayPresentClean = 62,
        [EnumMember(Value = @"ValidateTrayTypeClean")]
        ValidateTrayTypeClean = 63,
        [EnumMember(Value = @"AwaitTrayDoorCloseClean")]
        AwaitTrayDoorCloseClean = 64,
        [EnumMember(Value = @"Cleaning")]
        Cleaning = 65,
        [EnumMember(Value = @"AwaitCleaning")]
        AwaitCleaning = 66,
        /// <summary>
        /// The waste members from 68 to 74 repeat the names of 11 to 17 with an Unload suffix and
        /// different values. AwaitOpenWasteDoor is 11, while AwaitOpenWasteDoorUnload is 68.
        /// </summary>
        [EnumMember(Value = @"UnloadEmptyWaste")]
        UnloadEmptyWaste = 67,
        [EnumMember(Value = @"AwaitOpenWasteDoorUnload")]
        AwaitOpenWasteDoorUnload = 68,
        [EnumMember(Value = @"AwaitRemoveWasteBottleUnload")]
        AwaitRemoveWasteBottleUnload = 69,
        [EnumMember(Value = @"AwaitLoadWasteBottleUnload")]
        AwaitLoadWasteBottleUnload = 70,
        [EnumMember(Value = @"CheckWasteConnectionUnload")]
        CheckWasteConnectionUnload = 71,
        [EnumMember(Value = @"AwaitCloseWasteDoorUnload")]
        AwaitCloseWasteDoorUnload = 72,
        [EnumMember(Value = @"AwaitUserReconnectOpenUnload")]
        AwaitUserReconnectOpenUnload = 73,
        [EnumMember(Value = @"AwaitUserReconnectCloseUnload")]
        AwaitUserReconnectCloseUnload = 74,
        /// <summary>
        /// The flow-cell unload steps, 76 to 80, have their own values that are separate from the
        /// load steps, 19 to 25.
        /// </summary>
        [EnumMember(Value = @"UnloadFlowCells")]
        UnloadFlowCells = 75,
        [EnumMember(Value = @"AwaitUpperDoorOpenUnload")]
        AwaitUpperDoorOpenUnload = 76,
        [EnumMember(Value = @"AwaitNestClampOpenUnload")]
        AwaitNestClampOpenUnload = 77,
        [EnumMember(Value = @"AwaitFlowCellRemoveUnload")]
        AwaitFlowCellRemoveUnload = 78,
        [EnumMember(Value = @"AwaitNestClampCloseUnload")]
        AwaitNestClampCloseUnload = 79,
        [EnumMember(Value = @"AwaitUpperDoorCloseUnload")]
        AwaitUpperDoorCloseUnload = 80,
        /// <summary>
        /// RunComplete, 81, is the value GetRunComplete is documented to return. Unlike the two
        /// ends of the run, Initializing at 0 and this member, the error and stop states come after
        /// it numerically.
        /// </summary>
        [EnumMember(Value = @"RunComplete")]
        RunComplete = 81,
        /// <summary>
        /// GetCriticalError is documented to return this value, 82.
        /// </summary>
        [EnumMember(Value = @"CriticalError")]
        CriticalError = 82,
        [EnumMember(Value = @"RecoveringError")]
        RecoveringError = 83,
        [EnumMember(Value = @"AwaitCyclingHDSRestart")]
        AwaitCyclingHDSRestart = 84,
        [EnumMember(Value = @"AbortingRun")]
        AbortingRun = 85,
        [EnumMember(Value = @"Faulted")]
        Faulted = 86,
        [EnumMember(Value = @"Stopping")]
        Stopping = 87,
        [EnumMember(Value = @"Stopped")]
        Stopped = 88,
        /// <summary>
        /// The four Automation-suffixed members, 89 to 92, are named after the states
        /// LoadInstrument, AwaitLoadBottles, CleanSetup and UnloadEmptyWaste, but their values are
        /// far from those states (9, 28, 57 and 67).
        /// </summary>
        [EnumMember(Value = @"AwaitLoadInstrumentAutomation")]
        AwaitLoadInstrumentAutomation = 89,
        [EnumMember(Value = @"AwaitLoadBottlesAutomation")]
        AwaitLoadBottlesAutomation = 90,
        [EnumMember(Value = @"AwaitCleanSetupAutomation")]
        AwaitCleanSetupAutomation = 91,
        [EnumMember(Value = @"AwaitUnloadEmptyWasteAutomation")]
        AwaitUnloadEmptyWasteAutomation = 92,
        /// <summary>
        /// The flush-cycle states, 93 to 97, use the last values in the enum.
        /// </summary>
        [EnumMember(Value = @"AwaitFlushCycleRemoveTray")]
        AwaitFlushCycleRemoveTray = 93,
        [EnumMember(Value = @"AwaitFlushCycleTrayNotInserted")]
        AwaitFlushCycleTrayNotInserted = 94,
        [EnumMember(Value = @"AwaitFlushCycleAcceptTray")]
        AwaitFlushCycleAcceptTray = 95,
        [EnumMember(Value = @"AwaitFlushCycleAcceptFlush")]
        AwaitFlushCycleAcceptFlush = 96,
        /// <summary>
        /// AwaitFlushCycleInvalidTray, 97, is the highest value in the enum. The trailing comma
        /// after it is allowed in C#.
        /// </summary>
        [EnumMember(Value = @"AwaitFlushCycleInvalidTray")]
        AwaitFlushCycleInvalidTray = 97,
    }
    #pragma warning restore 1591
}
