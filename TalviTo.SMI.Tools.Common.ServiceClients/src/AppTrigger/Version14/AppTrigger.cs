/*
 * Gives each named step a fixed integer and a string name for serialization. There are 125
 * members, numbered 0 through 124 with no gaps. Each EnumMember value is spelled exactly like its
 * member name, so the serialized text and the C# identifier match. Because every number is written
 * out explicitly, moving a member within the file does not change its value. Renaming a member
 * without also changing its Value string would make the code name and the wire name differ.
 */
using System.Runtime.Serialization;

namespace TalviTo.SMI.Tools.Common.ServiceClients.AppTrigger.Version14
{
    /// <summary>
    /// No type is given, so the underlying type is int. Casting an int outside 0 to 124 to this
    /// enum still compiles and runs, but it gives an unnamed value for which Enum.IsDefined returns
    /// false. C# also allows two members with the same number, so a new member needs an unused
    /// value (125 or higher) to keep number-to-name lookups unambiguous.
    /// </summary>
    public enum AppTrigger
    {
        /// <summary>
        /// Zero is StartMachine, so default(AppTrigger), or any field of this type that was never
        /// assigned, reads as StartMachine rather than as a distinct "none" value.
        /// </summary>
        [EnumMember(Value = "StartMachine")]
        StartMachine = 0,

        [EnumMember(Value = "StartCompleted")]
        StartCompleted = 1,

        /// <summary>
        /// Fault sits among the start-up members at 2. The other error-related members are grouped
        /// much later, from UnrecoverableError at 85 through RecoverErrorHdsRestart at 96.
        /// </summary>
        [EnumMember(Value = "Fault")]
        Fault = 2,

        [EnumMember(Value = "EnterIdle")]
        EnterIdle = 3,

        [EnumMember(Value = "StartRunSetup")]
        StartRunSetup = 4,

        /// <summary>
        /// The three ShowRunLanding members (5, 6, 7) differ only by suffix. Each has its own
        /// number and string, so code that reads the value must name all three to treat them alike.
        /// </summary>
        [EnumMember(Value = "ShowRunLanding")]
        ShowRunLanding = 5,

        [EnumMember(Value = "ShowRunLandingWithCreate")]
        ShowRunLandingWithCreate = 6,

        [EnumMember(Value = "ShowRunLandingWithSearch")]
        ShowRunLandingWithSearch = 7,

        [EnumMember(Value = "ShowFlowcellCreate")]
        ShowFlowcellCreate = 8,

        [EnumMember(Value = "ShowFlowcellSearch")]
        ShowFlowcellSearch = 9,

        [EnumMember(Value = "BeginRunProcessing")]
        BeginRunProcessing = 10,

        [EnumMember(Value = "StartLoadInstrument")]
        StartLoadInstrument = 11,

        /// <summary>
        /// Members 12 through 19 form the waste-handling sequence. They appear again at 74 through
        /// 81 with an Unload suffix. For example, StartOpenWasteDoor is 13 and
        /// StartOpenWasteDoorUnload is 75, so the two are never confused when serialized.
        /// </summary>
        [EnumMember(Value = "StartEmptyWaste")]
        StartEmptyWaste = 12,

        [EnumMember(Value = "StartOpenWasteDoor")]
        StartOpenWasteDoor = 13,

        [EnumMember(Value = "StartRemoveWasteBottle")]
        StartRemoveWasteBottle = 14,

        [EnumMember(Value = "StartLoadWasteBottle")]
        StartLoadWasteBottle = 15,

        [EnumMember(Value = "StartCheckWasteConnection")]
        StartCheckWasteConnection = 16,

        [EnumMember(Value = "StartCloseWasteDoor")]
        StartCloseWasteDoor = 17,

        [EnumMember(Value = "StartUserReconnectOpen")]
        StartUserReconnectOpen = 18,

        [EnumMember(Value = "StartUserReconnectClose")]
        StartUserReconnectClose = 19,

        [EnumMember(Value = "StartLoadFlowCells")]
        StartLoadFlowCells = 20,

        [EnumMember(Value = "StartUpperDoorOpenLoad")]
        StartUpperDoorOpenLoad = 21,

        [EnumMember(Value = "StartNestClampOpenLoad")]
        StartNestClampOpenLoad = 22,

        [EnumMember(Value = "StartFlowCellBarcodeScan")]
        StartFlowCellBarcodeScan = 23,

        [EnumMember(Value = "StartValidateKnownBarcode")]
        StartValidateKnownBarcode = 24,

        [EnumMember(Value = "StartUnknownBarcode")]
        StartUnknownBarcode = 25,

        [EnumMember(Value = "StartFlowCellInsert")]
        StartFlowCellInsert = 26,

        [EnumMember(Value = "StartNestClampCloseLoad")]
        StartNestClampCloseLoad = 27,

        [EnumMember(Value = "StartReplaceBulkReagents")]
        StartReplaceBulkReagents = 28,

        [EnumMember(Value = "StartRemoveBottles")]
        StartRemoveBottles = 29,

        [EnumMember(Value = "StartLoadBottles")]
        StartLoadBottles = 30,

        [EnumMember(Value = "StartBottleRemoveInvalid")]
        StartBottleRemoveInvalid = 31,

        [EnumMember(Value = "StartBottleRemoveIncompatible")]
        StartBottleRemoveIncompatible = 32,

        [EnumMember(Value = "StartBottleRemoveUsed")]
        StartBottleRemoveUsed = 33,

        [EnumMember(Value = "StartCloseUpperDoor")]
        StartCloseUpperDoor = 34,

        /// <summary>
        /// From here on, a Start member is often followed by a StartAwait member one number higher.
        /// For example, StartConfirmRun is 35 and StartAwaitConfirmRun is 36. This pairing is a
        /// naming pattern only, and the enum does not enforce it.
        /// </summary>
        [EnumMember(Value = "StartConfirmRun")]
        StartConfirmRun = 35,

        [EnumMember(Value = "StartAwaitConfirmRun")]
        StartAwaitConfirmRun = 36,

        [EnumMember(Value = "StartDeckValidation")]
        StartDeckValidation = 37,

        [EnumMember(Value = "StartAwaitDeckValidation")]
        StartAwaitDeckValidation = 38,

        [EnumMember(Value = "StartReplaceReagentTray")]
        StartReplaceReagentTray = 39,

        /// <summary>
        /// Tray members 40 through 51 come back at 63 through 71 with a Clean suffix:
        /// StartTrayDoorUnlock 40 becomes StartTrayDoorUnlockClean 63, and StartTrayPresent 43
        /// becomes StartTrayPresentClean 69. StartTrayRemoveIncompatible 48,
        /// StartTrayConfirmInsufficient 49 and StartTrayConfirmLowCapacity 50 have no Clean
        /// counterpart.
        /// </summary>
        [EnumMember(Value = "StartTrayDoorUnlock")]
        StartTrayDoorUnlock = 40,

        [EnumMember(Value = "StartTrayDoorOpen")]
        StartTrayDoorOpen = 41,

        [EnumMember(Value = "StartTrayRemove")]
        StartTrayRemove = 42,

        [EnumMember(Value = "StartTrayPresent")]
        StartTrayPresent = 43,

        [EnumMember(Value = "StartValidateTrayType")]
        StartValidateTrayType = 44,

        [EnumMember(Value = "StartTrayRemoveInvalid")]
        StartTrayRemoveInvalid = 45,

        [EnumMember(Value = "StartTrayRemoveUsed")]
        StartTrayRemoveUsed = 46,

        [EnumMember(Value = "StartTrayRemoveNotInserted")]
        StartTrayRemoveNotInserted = 47,

        [EnumMember(Value = "StartTrayRemoveIncompatible")]
        StartTrayRemoveIncompatible = 48,

        [EnumMember(Value = "StartTrayConfirmInsufficient")]
        StartTrayConfirmInsufficient = 49,

        [EnumMember(Value = "StartTrayConfirmLowCapacity")]
        StartTrayConfirmLowCapacity = 50,

        [EnumMember(Value = "StartTrayDoorClose")]
        StartTrayDoorClose = 51,

        /// <summary>
        /// Members 52 through 61 are five Start and StartAwait pairs in a row, from
        /// StartTissueFindScanSetupAcquire at 52 to StartAwaitCycling at 61. ResumeCycling at 97 is
        /// a separate member with its own number.
        /// </summary>
        [EnumMember(Value = "StartTissueFindScanSetupAcquire")]
        StartTissueFindScanSetupAcquire = 52,

        [EnumMember(Value = "StartAwaitTissueFindScanSetupAcquire")]
        StartAwaitTissueFindScanSetupAcquire = 53,

        [EnumMember(Value = "StartScanAreaSelection")]
        StartScanAreaSelection = 54,

        [EnumMember(Value = "StartAwaitScanAreaSelection")]
        StartAwaitScanAreaSelection = 55,

        [EnumMember(Value = "StartPreviewScan")]
        StartPreviewScan = 56,

        [EnumMember(Value = "StartAwaitPreviewScan")]
        StartAwaitPreviewScan = 57,

        [EnumMember(Value = "StartFovSelection")]
        StartFovSelection = 58,

        [EnumMember(Value = "StartAwaitFovSelection")]
        StartAwaitFovSelection = 59,

        [EnumMember(Value = "StartCycling")]
        StartCycling = 60,

        [EnumMember(Value = "StartAwaitCycling")]
        StartAwaitCycling = 61,

        [EnumMember(Value = "StartCleanSetup")]
        StartCleanSetup = 62,

        [EnumMember(Value = "StartTrayDoorUnlockClean")]
        StartTrayDoorUnlockClean = 63,

        [EnumMember(Value = "StartTrayDoorOpenClean")]
        StartTrayDoorOpenClean = 64,

        [EnumMember(Value = "StartTrayRemoveClean")]
        StartTrayRemoveClean = 65,

        [EnumMember(Value = "StartTrayRemoveInvalidClean")]
        StartTrayRemoveInvalidClean = 66,

        [EnumMember(Value = "StartTrayRemoveUsedClean")]
        StartTrayRemoveUsedClean = 67,

        [EnumMember(Value = "StartTrayRemoveNotInsertedClean")]
        StartTrayRemoveNotInsertedClean = 68,

        [EnumMember(Value = "StartTrayPresentClean")]
        StartTrayPresentClean = 69,

        [EnumMember(Value = "StartValidateTrayTypeClean")]
        StartValidateTrayTypeClean = 70,

        [EnumMember(Value = "StartTrayDoorCloseClean")]
        StartTrayDoorCloseClean = 71,

        [EnumMember(Value = "StartCleaning")]
        StartCleaning = 72,

        [EnumMember(Value = "StartAwaitCleaning")]
        StartAwaitCleaning = 73,

        /// <summary>
        /// The Unload copy puts its prefix differently from the rest: StartEmptyWaste 12 maps to
        /// StartUnloadEmptyWaste 74, not StartEmptyWasteUnload. Search by both word orders when
        /// looking for related members.
        /// </summary>
        [EnumMember(Value = "StartUnloadEmptyWaste")]
        StartUnloadEmptyWaste = 74,

        [EnumMember(Value = "StartOpenWasteDoorUnload")]
        StartOpenWasteDoorUnload = 75,

        [EnumMember(Value = "StartRemoveWasteBottleUnload")]
        StartRemoveWasteBottleUnload = 76,

        [EnumMember(Value = "StartLoadWasteBottleUnload")]
        StartLoadWasteBottleUnload = 77,

        [EnumMember(Value = "StartCheckWasteConnectionUnload")]
        StartCheckWasteConnectionUnload = 78,

        [EnumMember(Value = "StartCloseWasteDoorUnload")]
        StartCloseWasteDoorUnload = 79,

        [EnumMember(Value = "StartUserReconnectOpenUnload")]
        StartUserReconnectOpenUnload = 80,

        [EnumMember(Value = "StartUserReconnectCloseUnload")]
        StartUserReconnectCloseUnload = 81,

        [EnumMember(Value = "StartUnloadFlowCells")]
        StartUnloadFlowCells = 82,

        [EnumMember(Value = "StartAwaitUnloadFlowCells")]
        StartAwaitUnloadFlowCells = 83,

        [EnumMember(Value = "StartRunComplete")]
        StartRunComplete = 84,

        /// <summary>
        /// Members 85 through 88 are single error and abort entries with no StartAwait partner.
        /// Each of the three user-intervention kinds that follow (Deck, Tray, Waste) does have a
        /// pair: 89 with 90, 91 with 92, and 93 with 94.
        /// </summary>
        [EnumMember(Value = "UnrecoverableError")]
        UnrecoverableError = 85,

        [EnumMember(Value = "ErrorEvent")]
        ErrorEvent = 86,

        [EnumMember(Value = "AbortRun")]
        AbortRun = 87,

        [EnumMember(Value = "RecoverError")]
        RecoverError = 88,

        [EnumMember(Value = "StartRecoveringErrorDeckUserIntervention")]
        StartRecoveringErrorDeckUserIntervention = 89,

        [EnumMember(Value = "StartAwaitRecoveringErrorDeckUserIntervention")]
        StartAwaitRecoveringErrorDeckUserIntervention = 90,

        [EnumMember(Value = "StartRecoveringErrorTrayUserIntervention")]
        StartRecoveringErrorTrayUserIntervention = 91,

        [EnumMember(Value = "StartAwaitRecoveringErrorTrayUserIntervention")]
        StartAwaitRecoveringErrorTrayUserIntervention = 92,

        [EnumMember(Value = "StartRecoveringErrorWasteUserIntervention")]
        StartRecoveringErrorWasteUserIntervention = 93,

        [EnumMember(Value = "StartAwaitRecoveringErrorWasteUserIntervention")]
        StartAwaitRecoveringErrorWasteUserIntervention = 94,

        [EnumMember(Value = "StartRecoveringErrorDispatchResume")]
        StartRecoveringErrorDispatchResume = 95,

        [EnumMember(Value = "RecoverErrorHdsRestart")]
        RecoverErrorHdsRestart = 96,

        [EnumMember(Value = "ResumeCycling")]
        ResumeCycling = 97,

        /// <summary>
        /// StopMachine 98 and StopCompleted 99 mirror StartMachine 0 and StartCompleted 1, but the
        /// two pairs are far apart numerically. Range checks on values cannot group them.
        /// </summary>
        [EnumMember(Value = "StopMachine")]
        StopMachine = 98,

        [EnumMember(Value = "StopCompleted")]
        StopCompleted = 99,

        /// <summary>
        /// Members 100 through 114 all carry the OnDemandClean words. Not every one follows the
        /// Start then StartAwait order: StartAwaitOnDemandCleanTrayDoorUnlock 105 has no matching
        /// Start member and sits between StartOnDemandCleanLoadCleaningTray 104 and its own Await
        /// at 106.
        /// </summary>
        [EnumMember(Value = "StartOnDemandCleanProcessing")]
        StartOnDemandCleanProcessing = 100,

        [EnumMember(Value = "StartOnDemandCleanLoadInstrument")]
        StartOnDemandCleanLoadInstrument = 101,

        [EnumMember(Value = "StartOnDemandCleanLoadUpperDeck")]
        StartOnDemandCleanLoadUpperDeck = 102,

        [EnumMember(Value = "StartAwaitOnDemandCleanLoadUpperDeck")]
        StartAwaitOnDemandCleanLoadUpperDeck = 103,

        [EnumMember(Value = "StartOnDemandCleanLoadCleaningTray")]
        StartOnDemandCleanLoadCleaningTray = 104,

        [EnumMember(Value = "StartAwaitOnDemandCleanTrayDoorUnlock")]
        StartAwaitOnDemandCleanTrayDoorUnlock = 105,

        [EnumMember(Value = "StartAwaitOnDemandCleanLoadCleaningTray")]
        StartAwaitOnDemandCleanLoadCleaningTray = 106,

        [EnumMember(Value = "StartOnDemandCleanEmptyWaste")]
        StartOnDemandCleanEmptyWaste = 107,

        [EnumMember(Value = "StartAwaitOnDemandCleanEmptyWaste")]
        StartAwaitOnDemandCleanEmptyWaste = 108,

        [EnumMember(Value = "StartOnDemandCleanAutomation")]
        StartOnDemandCleanAutomation = 109,

        [EnumMember(Value = "StartAwaitOnDemandCleanAutomation")]
        StartAwaitOnDemandCleanAutomation = 110,

        [EnumMember(Value = "StartOnDemandCleanUnloadInstrument")]
        StartOnDemandCleanUnloadInstrument = 111,

        [EnumMember(Value = "StartOnDemandCleanUnloadFlowCells")]
        StartOnDemandCleanUnloadFlowCells = 112,

        [EnumMember(Value = "StartAwaitOnDemandCleanUnloadFlowCells")]
        StartAwaitOnDemandCleanUnloadFlowCells = 113,

        [EnumMember(Value = "StartOnDemandCleanComplete")]
        StartOnDemandCleanComplete = 114,

        /// <summary>
        /// Members 115 through 123 form two General groups, one for the instrument (115 to 118) and
        /// one for the reagent tray (119 to 123). As with 105,
        /// StartAwaitGeneralUnloadReagentTrayDoorUnlock 121 has no Start counterpart.
        /// </summary>
        [EnumMember(Value = "StartGeneralUnloadInstrumentProcessing")]
        StartGeneralUnloadInstrumentProcessing = 115,

        [EnumMember(Value = "StartGeneralUnloadFlowCells")]
        StartGeneralUnloadFlowCells = 116,

        [EnumMember(Value = "StartAwaitGeneralUnloadFlowCells")]
        StartAwaitGeneralUnloadFlowCells = 117,

        [EnumMember(Value = "StartGeneralUnloadInstrumentComplete")]
        StartGeneralUnloadInstrumentComplete = 118,

        [EnumMember(Value = "StartGeneralUnloadReagentTrayProcessing")]
        StartGeneralUnloadReagentTrayProcessing = 119,

        [EnumMember(Value = "StartGeneralUnloadReagentTray")]
        StartGeneralUnloadReagentTray = 120,

        [EnumMember(Value = "StartAwaitGeneralUnloadReagentTrayDoorUnlock")]
        StartAwaitGeneralUnloadReagentTrayDoorUnlock = 121,

        [EnumMember(Value = "StartAwaitGeneralUnloadReagentTray")]
        StartAwaitGeneralUnloadReagentTray = 122,

        [EnumMember(Value = "StartGeneralUnloadReagentTrayComplete")]
        StartGeneralUnloadReagentTrayComplete = 123,
        /// <summary>
        /// CleanRetry holds the highest value, 124, and serializes as "CleanRetry". It follows the
        /// Complete member at 123, so numeric order here does not track the order of the names'
        /// groups. A new member added after it would take 125.
        /// </summary>
        [EnumMember(Value = "CleanRetry")]
        CleanRetry = 124,
    }
}
