/*
 * Declares AppTrigger, a closed set of 134 named values numbered 0 through 133 with no gaps. It
 * also switches off all compiler warnings from here until the matching restore after the
 * namespace. Each member pairs an explicit integer with an EnumMember string identical to its own
 * name. A serializer that honors EnumMember reads and writes that text, while numeric code sees
 * the fixed integer. Both forms therefore act as the member's identity in stored or transmitted
 * data: reordering members changes no number, because each one is assigned explicitly.
 */
#pragma warning disable

namespace TalviTo.SMI.Tools.Common.ServiceClients.AppTrigger.Version21
{
    using System.Runtime.Serialization;

    /// <summary>
    /// No underlying type is given, so the values are int, and there is no Flags attribute, so each
    /// value names one trigger and is not meant to be combined. Casting an int outside 0 to 133,
    /// such as 134, still compiles but yields a value that matches no member. Enum.IsDefined
    /// returns false for it, and it has no EnumMember string.
    /// </summary>
    public enum AppTrigger
    {
        /// <summary>
        /// StartMachine holds 0, so default(AppTrigger), an unset field and a zero read from
        /// storage all resolve to it. Giving another member 0 would change what unset data means.
        /// </summary>
        [EnumMember(Value = @"StartMachine")]
        StartMachine = 0,

        [EnumMember(Value = @"StartCompleted")]
        StartCompleted = 1,

        /// <summary>
        /// Fault, EnterIdle and a few later members, such as UnrecoverableError, AbortRun,
        /// ResumeCycling and the Stop pair, carry no Start prefix. Their string forms are still the
        /// bare names exactly as written.
        /// </summary>
        [EnumMember(Value = @"Fault")]
        Fault = 2,

        [EnumMember(Value = @"EnterIdle")]
        EnterIdle = 3,

        [EnumMember(Value = @"StartRunSetup")]
        StartRunSetup = 4,

        [EnumMember(Value = @"ShowRunLanding")]
        ShowRunLanding = 5,

        [EnumMember(Value = @"ShowRunLandingWithCreate")]
        ShowRunLandingWithCreate = 6,

        [EnumMember(Value = @"ShowRunLandingWithSearch")]
        ShowRunLandingWithSearch = 7,

        [EnumMember(Value = @"ShowFlowcellCreate")]
        ShowFlowcellCreate = 8,

        [EnumMember(Value = @"ShowFlowcellSearch")]
        ShowFlowcellSearch = 9,

        [EnumMember(Value = @"BeginRunProcessing")]
        BeginRunProcessing = 10,

        [EnumMember(Value = @"StartLoadInstrument")]
        StartLoadInstrument = 11,

        /// <summary>
        /// Members 12 to 19 cover the waste steps, and 74 to 81 repeat the same sequence with an
        /// Unload suffix at a constant offset of 62. For example, StartOpenWasteDoor is 13 and
        /// StartOpenWasteDoorUnload is 75. Code matching one of these values does not match the
        /// other.
        /// </summary>
        [EnumMember(Value = @"StartEmptyWaste")]
        StartEmptyWaste = 12,

        [EnumMember(Value = @"StartOpenWasteDoor")]
        StartOpenWasteDoor = 13,

        [EnumMember(Value = @"StartRemoveWasteBottle")]
        StartRemoveWasteBottle = 14,

        [EnumMember(Value = @"StartLoadWasteBottle")]
        StartLoadWasteBottle = 15,

        [EnumMember(Value = @"StartCheckWasteConnection")]
        StartCheckWasteConnection = 16,

        [EnumMember(Value = @"StartCloseWasteDoor")]
        StartCloseWasteDoor = 17,

        [EnumMember(Value = @"StartUserReconnectOpen")]
        StartUserReconnectOpen = 18,

        [EnumMember(Value = @"StartUserReconnectClose")]
        StartUserReconnectClose = 19,

        /// <summary>
        /// The flow-cell load steps run 20 to 27. The barcode members StartValidateKnownBarcode
        /// (24) and StartUnknownBarcode (25) are separate values, so code must test each one
        /// explicitly.
        /// </summary>
        [EnumMember(Value = @"StartLoadFlowCells")]
        StartLoadFlowCells = 20,

        [EnumMember(Value = @"StartUpperDoorOpenLoad")]
        StartUpperDoorOpenLoad = 21,

        [EnumMember(Value = @"StartNestClampOpenLoad")]
        StartNestClampOpenLoad = 22,

        [EnumMember(Value = @"StartFlowCellBarcodeScan")]
        StartFlowCellBarcodeScan = 23,

        [EnumMember(Value = @"StartValidateKnownBarcode")]
        StartValidateKnownBarcode = 24,

        [EnumMember(Value = @"StartUnknownBarcode")]
        StartUnknownBarcode = 25,

        [EnumMember(Value = @"StartFlowCellInsert")]
        StartFlowCellInsert = 26,

        [EnumMember(Value = @"StartNestClampCloseLoad")]
        StartNestClampCloseLoad = 27,

        [EnumMember(Value = @"StartReplaceBulkReagents")]
        StartReplaceBulkReagents = 28,

        [EnumMember(Value = @"StartRemoveBottles")]
        StartRemoveBottles = 29,

        [EnumMember(Value = @"StartLoadBottles")]
        StartLoadBottles = 30,

        [EnumMember(Value = @"StartBottleRemoveInvalid")]
        StartBottleRemoveInvalid = 31,

        [EnumMember(Value = @"StartBottleRemoveIncompatible")]
        StartBottleRemoveIncompatible = 32,

        [EnumMember(Value = @"StartBottleRemoveUsed")]
        StartBottleRemoveUsed = 33,

        [EnumMember(Value = @"StartCloseUpperDoor")]
        StartCloseUpperDoor = 34,

        [EnumMember(Value = @"StartConfirmRun")]
        StartConfirmRun = 35,

        [EnumMember(Value = @"StartAwaitConfirmRun")]
        StartAwaitConfirmRun = 36,

        [EnumMember(Value = @"StartDeckValidation")]
        StartDeckValidation = 37,

        [EnumMember(Value = @"StartAwaitDeckValidation")]
        StartAwaitDeckValidation = 38,

        /// <summary>
        /// The reagent-tray members run 39 to 51, and 63 to 71 repeat most of them with a Clean
        /// suffix, but the offset is not constant. StartTrayDoorUnlock 40 maps to 63 (23 apart),
        /// while StartTrayPresent 43 maps to 69 (26 apart). The Clean group orders its members
        /// differently and has no Incompatible or Confirm counterparts, so no arithmetic converts
        /// one group to the other.
        /// </summary>
        [EnumMember(Value = @"StartReplaceReagentTray")]
        StartReplaceReagentTray = 39,

        [EnumMember(Value = @"StartTrayDoorUnlock")]
        StartTrayDoorUnlock = 40,

        [EnumMember(Value = @"StartTrayDoorOpen")]
        StartTrayDoorOpen = 41,

        [EnumMember(Value = @"StartTrayRemove")]
        StartTrayRemove = 42,

        [EnumMember(Value = @"StartTrayPresent")]
        StartTrayPresent = 43,

        [EnumMember(Value = @"StartValidateTrayType")]
        StartValidateTrayType = 44,

        [EnumMember(Value = @"StartTrayRemoveInvalid")]
        StartTrayRemoveInvalid = 45,

        [EnumMember(Value = @"StartTrayRemoveUsed")]
        StartTrayRemoveUsed = 46,

        [EnumMember(Value = @"StartTrayRemoveNotInserted")]
        StartTrayRemoveNotInserted = 47,

        [EnumMember(Value = @"StartTrayRemoveIncompatible")]
        StartTrayRemoveIncompatible = 48,

        [EnumMember(Value = @"StartTrayConfirmInsufficient")]
        StartTrayConfirmInsufficient = 49,

        [EnumMember(Value = @"StartTrayConfirmLowCapacity")]
        StartTrayConfirmLowCapacity = 50,

        [EnumMember(Value = @"StartTrayDoorClose")]
        StartTrayDoorClose = 51,

        /// <summary>
        /// From 52 to 61, each step is a Start member followed by a StartAwait member one higher.
        /// For example, StartPreviewScan is 56 and StartAwaitPreviewScan is 57. Handling one member
        /// of a pair does not also catch the other.
        /// </summary>
        [EnumMember(Value = @"StartTissueFindScanSetupAcquire")]
        StartTissueFindScanSetupAcquire = 52,

        [EnumMember(Value = @"StartAwaitTissueFindScanSetupAcquire")]
        StartAwaitTissueFindScanSetupAcquire = 53,

        [EnumMember(Value = @"StartScanAreaSelection")]
        StartScanAreaSelection = 54,

        [EnumMember(Value = @"StartAwaitScanAreaSelection")]
        StartAwaitScanAreaSelection = 55,

        [EnumMember(Value = @"StartPreviewScan")]
        StartPreviewScan = 56,

        [EnumMember(Value = @"StartAwaitPreviewScan")]
        StartAwaitPreviewScan = 57,

        [EnumMember(Value = @"StartFovSelection")]
        StartFovSelection = 58,

        [EnumMember(Value = @"StartAwaitFovSelection")]
        StartAwaitFovSelection = 59,

        [EnumMember(Value = @"StartCycling")]
        StartCycling = 60,

        [EnumMember(Value = @"StartAwaitCycling")]
        StartAwaitCycling = 61,

        [EnumMember(Value = @"StartCleanSetup")]
        StartCleanSetup = 62,

        [EnumMember(Value = @"StartTrayDoorUnlockClean")]
        StartTrayDoorUnlockClean = 63,

        [EnumMember(Value = @"StartTrayDoorOpenClean")]
        StartTrayDoorOpenClean = 64,

        [EnumMember(Value = @"StartTrayRemoveClean")]
        StartTrayRemoveClean = 65,

        [EnumMember(Value = @"StartTrayRemoveInvalidClean")]
        StartTrayRemoveInvalidClean = 66,

        [EnumMember(Value = @"StartTrayRemoveUsedClean")]
        StartTrayRemoveUsedClean = 67,

        [EnumMember(Value = @"StartTrayRemoveNotInsertedClean")]
        StartTrayRemoveNotInsertedClean = 68,

        [EnumMember(Value = @"StartTrayPresentClean")]
        StartTrayPresentClean = 69,

        [EnumMember(Value = @"StartValidateTrayTypeClean")]
        StartValidateTrayTypeClean = 70,

        [EnumMember(Value = @"StartTrayDoorCloseClean")]
        StartTrayDoorCloseClean = 71,

        [EnumMember(Value = @"StartCleaning")]
        StartCleaning = 72,

        [EnumMember(Value = @"StartAwaitCleaning")]
        StartAwaitCleaning = 73,

        [EnumMember(Value = @"StartUnloadEmptyWaste")]
        StartUnloadEmptyWaste = 74,

        [EnumMember(Value = @"StartOpenWasteDoorUnload")]
        StartOpenWasteDoorUnload = 75,

        [EnumMember(Value = @"StartRemoveWasteBottleUnload")]
        StartRemoveWasteBottleUnload = 76,

        [EnumMember(Value = @"StartLoadWasteBottleUnload")]
        StartLoadWasteBottleUnload = 77,

        [EnumMember(Value = @"StartCheckWasteConnectionUnload")]
        StartCheckWasteConnectionUnload = 78,

        [EnumMember(Value = @"StartCloseWasteDoorUnload")]
        StartCloseWasteDoorUnload = 79,

        [EnumMember(Value = @"StartUserReconnectOpenUnload")]
        StartUserReconnectOpenUnload = 80,

        [EnumMember(Value = @"StartUserReconnectCloseUnload")]
        StartUserReconnectCloseUnload = 81,

        /// <summary>
        /// StartUnloadFlowCells (82) and StartAwaitUnloadFlowCells (83) are distinct from the
        /// on-demand clean pair at 112 and 113 and from the general unload pair at 116 and 117.
        /// Three separate pairs share the flow-cell unload naming, and handling one pair does not
        /// cover the others.
        /// </summary>
        [EnumMember(Value = @"StartUnloadFlowCells")]
        StartUnloadFlowCells = 82,

        [EnumMember(Value = @"StartAwaitUnloadFlowCells")]
        StartAwaitUnloadFlowCells = 83,

        [EnumMember(Value = @"StartRunComplete")]
        StartRunComplete = 84,

        /// <summary>
        /// The error members span 85 to 95. The Deck, Tray and Waste intervention members come in
        /// Start and StartAwait pairs (89/90, 91/92, 93/94). Two more such pairs, for cleaning
        /// errors, sit apart at 129 to 132.
        /// </summary>
        [EnumMember(Value = @"UnrecoverableError")]
        UnrecoverableError = 85,

        [EnumMember(Value = @"ErrorEvent")]
        ErrorEvent = 86,

        [EnumMember(Value = @"AbortRun")]
        AbortRun = 87,

        [EnumMember(Value = @"RecoverError")]
        RecoverError = 88,

        [EnumMember(Value = @"StartRecoveringErrorDeckUserIntervention")]
        StartRecoveringErrorDeckUserIntervention = 89,

        [EnumMember(Value = @"StartAwaitRecoveringErrorDeckUserIntervention")]
        StartAwaitRecoveringErrorDeckUserIntervention = 90,

        [EnumMember(Value = @"StartRecoveringErrorTrayUserIntervention")]
        StartRecoveringErrorTrayUserIntervention = 91,

        [EnumMember(Value = @"StartAwaitRecoveringErrorTrayUserIntervention")]
        StartAwaitRecoveringErrorTrayUserIntervention = 92,

        [EnumMember(Value = @"StartRecoveringErrorWasteUserIntervention")]
        StartRecoveringErrorWasteUserIntervention = 93,

        [EnumMember(Value = @"StartAwaitRecoveringErrorWasteUserIntervention")]
        StartAwaitRecoveringErrorWasteUserIntervention = 94,

        [EnumMember(Value = @"StartRecoveringErrorDispatchResume")]
        StartRecoveringErrorDispatchResume = 95,

        [EnumMember(Value = @"RecoverErrorHdsRestart")]
        RecoverErrorHdsRestart = 96,

        [EnumMember(Value = @"ResumeCycling")]
        ResumeCycling = 97,

        /// <summary>
        /// StopMachine (98) and StopCompleted (99) mirror StartMachine (0) and StartCompleted (1)
        /// by name only. Nothing in the enum links the two pairs numerically.
        /// </summary>
        [EnumMember(Value = @"StopMachine")]
        StopMachine = 98,

        [EnumMember(Value = @"StopCompleted")]
        StopCompleted = 99,

        /// <summary>
        /// In the on-demand clean group (100 to 114), StartAwaitOnDemandCleanTrayDoorUnlock (105)
        /// sits between StartOnDemandCleanLoadCleaningTray (104) and its Await counterpart (106). A
        /// Start member's Await partner is therefore not always one higher.
        /// StartAwaitOnDemandCleanLoadBottle stands apart at 128 and has no Start counterpart.
        /// </summary>
        [EnumMember(Value = @"StartOnDemandCleanProcessing")]
        StartOnDemandCleanProcessing = 100,

        [EnumMember(Value = @"StartOnDemandCleanLoadInstrument")]
        StartOnDemandCleanLoadInstrument = 101,

        [EnumMember(Value = @"StartOnDemandCleanLoadUpperDeck")]
        StartOnDemandCleanLoadUpperDeck = 102,

        [EnumMember(Value = @"StartAwaitOnDemandCleanLoadUpperDeck")]
        StartAwaitOnDemandCleanLoadUpperDeck = 103,

        [EnumMember(Value = @"StartOnDemandCleanLoadCleaningTray")]
        StartOnDemandCleanLoadCleaningTray = 104,

        [EnumMember(Value = @"StartAwaitOnDemandCleanTrayDoorUnlock")]
        StartAwaitOnDemandCleanTrayDoorUnlock = 105,

        [EnumMember(Value = @"StartAwaitOnDemandCleanLoadCleaningTray")]
        StartAwaitOnDemandCleanLoadCleaningTray = 106,

        [EnumMember(Value = @"StartOnDemandCleanEmptyWaste")]
        StartOnDemandCleanEmptyWaste = 107,

        [EnumMember(Value = @"StartAwaitOnDemandCleanEmptyWaste")]
        StartAwaitOnDemandCleanEmptyWaste = 108,

        [EnumMember(Value = @"StartOnDemandCleanAutomation")]
        StartOnDemandCleanAutomation = 109,

        [EnumMember(Value = @"StartAwaitOnDemandCleanAutomation")]
        StartAwaitOnDemandCleanAutomation = 110,

        [EnumMember(Value = @"StartOnDemandCleanUnloadInstrument")]
        StartOnDemandCleanUnloadInstrument = 111,

        [EnumMember(Value = @"StartOnDemandCleanUnloadFlowCells")]
        StartOnDemandCleanUnloadFlowCells = 112,

        [EnumMember(Value = @"StartAwaitOnDemandCleanUnloadFlowCells")]
        StartAwaitOnDemandCleanUnloadFlowCells = 113,

        [EnumMember(Value = @"StartOnDemandCleanComplete")]
        StartOnDemandCleanComplete = 114,

        /// <summary>
        /// The general unload group runs 115 to 123. StartAwaitGeneralUnloadReagentTrayDoorUnlock
        /// (121) likewise separates StartGeneralUnloadReagentTray (120) from
        /// StartAwaitGeneralUnloadReagentTray (122).
        /// </summary>
        [EnumMember(Value = @"StartGeneralUnloadInstrumentProcessing")]
        StartGeneralUnloadInstrumentProcessing = 115,

        [EnumMember(Value = @"StartGeneralUnloadFlowCells")]
        StartGeneralUnloadFlowCells = 116,

        [EnumMember(Value = @"StartAwaitGeneralUnloadFlowCells")]
        StartAwaitGeneralUnloadFlowCells = 117,

        [EnumMember(Value = @"StartGeneralUnloadInstrumentComplete")]
        StartGeneralUnloadInstrumentComplete = 118,

        [EnumMember(Value = @"StartGeneralUnloadReagentTrayProcessing")]
        StartGeneralUnloadReagentTrayProcessing = 119,

        [EnumMember(Value = @"StartGeneralUnloadReagentTray")]
        StartGeneralUnloadReagentTray = 120,

        [EnumMember(Value = @"StartAwaitGeneralUnloadReagentTrayDoorUnlock")]
        StartAwaitGeneralUnloadReagentTrayDoorUnlock = 121,

        [EnumMember(Value = @"StartAwaitGeneralUnloadReagentTray")]
        StartAwaitGeneralUnloadReagentTray = 122,

        [EnumMember(Value = @"StartGeneralUnloadReagentTrayComplete")]
        StartGeneralUnloadReagentTrayComplete = 123,

        /// <summary>
        /// Numbers follow declaration position, not name groups. StartAwaitUnloadEmptyWaste is 124,
        /// after the general unload members, rather than next to StartUnloadEmptyWaste at 74.
        /// Likewise, 125 to 128 stand apart from the cleaning members at 62 to 73 and 100 to 114. A
        /// range test such as 74 through 83 would miss these members.
        /// </summary>
        [EnumMember(Value = @"StartAwaitUnloadEmptyWaste")]
        StartAwaitUnloadEmptyWaste = 124,

        [EnumMember(Value = @"StartAwaitLoadCleaningTray")]
        StartAwaitLoadCleaningTray = 125,

        [EnumMember(Value = @"StartAwaitLoadCleaningFlowCells")]
        StartAwaitLoadCleaningFlowCells = 126,

        [EnumMember(Value = @"StartAwaitLoadCleaningBottle")]
        StartAwaitLoadCleaningBottle = 127,

        [EnumMember(Value = @"StartAwaitOnDemandCleanLoadBottle")]
        StartAwaitOnDemandCleanLoadBottle = 128,

        /// <summary>
        /// Members 129 to 132 are two Start and StartAwait pairs for cleaning-error intervention,
        /// one for end-of-run cleaning and one spelled with ODC. The ODC abbreviation must be
        /// matched exactly as written in the string form.
        /// </summary>
        [EnumMember(Value = @"StartRecoveringErrorEndOfRunCleaningUserIntervention")]
        StartRecoveringErrorEndOfRunCleaningUserIntervention = 129,

        [EnumMember(Value = @"StartAwaitRecoveringErrorEndOfRunCleaningUserIntervention")]
        StartAwaitRecoveringErrorEndOfRunCleaningUserIntervention = 130,

        [EnumMember(Value = @"StartRecoveringErrorODCCleaningUserIntervention")]
        StartRecoveringErrorODCCleaningUserIntervention = 131,

        [EnumMember(Value = @"StartAwaitRecoveringErrorODCCleaningUserIntervention")]
        StartAwaitRecoveringErrorODCCleaningUserIntervention = 132,

        /// <summary>
        /// UnloadInstrument (133) is the highest value and has no Start prefix. It is a different
        /// value from StartGeneralUnloadInstrumentProcessing (115) and
        /// StartOnDemandCleanUnloadInstrument (111). A new member given the next free number, 134,
        /// leaves every existing integer and string unchanged.
        /// </summary>
        [EnumMember(Value = @"UnloadInstrument")]
        UnloadInstrument = 133,
    }
}

#pragma warning restore
