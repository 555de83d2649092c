/*
 * Defines the application states as an enum with explicit integer values running from 0 through
 * 150 with no gaps. Each member carries an EnumMember attribute whose Value string is exactly the
 * member's own name, so serializers that honor the attribute write and read that text instead of
 * the number. The numbers are fixed by hand rather than by position, so reordering members changes
 * nothing, but editing a number changes what any stored or transmitted integer maps to. Casing in
 * the strings follows the member names as they stand, for example "AwaitFlowCellCreate" beside
 * "AwaitFlowcellSearch", so text comparisons must use those exact spellings.
 */
using System.Runtime.Serialization;

namespace TalviTo.SMI.Tools.Common.ServiceClients.AppState.Version21
{
    /// <summary>
    /// Application states.
    /// </summary>
    public enum AppState
    {
        /// <summary>
        /// Initializing.
        /// </summary>
        [EnumMember(Value = "Initializing")]
        Initializing = 0,

        /// <summary>
        /// Starting.
        /// </summary>
        [EnumMember(Value = "Starting")]
        Starting = 1,

        /// <summary>
        /// Running.
        /// </summary>
        [EnumMember(Value = "Running")]
        Running = 2,

        /// <summary>
        /// Idle.
        /// </summary>
        [EnumMember(Value = "Idle")]
        Idle = 3,

        /// <summary>
        /// RunSetup.
        /// </summary>
        [EnumMember(Value = "RunSetup")]
        RunSetup = 4,

        /// <summary>
        /// RunSetupLanding.
        /// </summary>
        [EnumMember(Value = "RunSetupLanding")]
        RunSetupLanding = 5,

        /// <summary>
        /// AwaitFlowCellCreate.
        /// </summary>
        [EnumMember(Value = "AwaitFlowCellCreate")]
        AwaitFlowCellCreate = 6,

        /// <summary>
        /// AwaitFlowcellSearch.
        /// </summary>
        [EnumMember(Value = "AwaitFlowcellSearch")]
        AwaitFlowcellSearch = 7,

        /// <summary>
        /// ProcessingRun.
        /// </summary>
        [EnumMember(Value = "ProcessingRun")]
        ProcessingRun = 8,

        /// <summary>
        /// LoadInstrument.
        /// </summary>
        [EnumMember(Value = "LoadInstrument")]
        LoadInstrument = 9,

        /// <summary>
        /// EmptyWaste.
        /// </summary>
        [EnumMember(Value = "EmptyWaste")]
        EmptyWaste = 10,

        /// <summary>
        /// AwaitOpenWasteDoor.
        /// </summary>
        [EnumMember(Value = "AwaitOpenWasteDoor")]
        AwaitOpenWasteDoor = 11,

        /// <summary>
        /// AwaitRemoveWasteBottle.
        /// </summary>
        [EnumMember(Value = "AwaitRemoveWasteBottle")]
        AwaitRemoveWasteBottle = 12,

        /// <summary>
        /// AwaitLoadWasteBottle.
        /// </summary>
        [EnumMember(Value = "AwaitLoadWasteBottle")]
        AwaitLoadWasteBottle = 13,

        /// <summary>
        /// CheckWasteConnection.
        /// </summary>
        [EnumMember(Value = "CheckWasteConnection")]
        CheckWasteConnection = 14,

        /// <summary>
        /// AwaitCloseWasteDoor.
        /// </summary>
        [EnumMember(Value = "AwaitCloseWasteDoor")]
        AwaitCloseWasteDoor = 15,

        /// <summary>
        /// AwaitUserReconnectOpen.
        /// </summary>
        [EnumMember(Value = "AwaitUserReconnectOpen")]
        AwaitUserReconnectOpen = 16,

        /// <summary>
        /// AwaitUserReconnectClose.
        /// </summary>
        [EnumMember(Value = "AwaitUserReconnectClose")]
        AwaitUserReconnectClose = 17,

        /// <summary>
        /// LoadFlowCells.
        /// </summary>
        [EnumMember(Value = "LoadFlowCells")]
        LoadFlowCells = 18,

        /// <summary>
        /// AwaitUpperDoorOpenLoad.
        /// </summary>
        [EnumMember(Value = "AwaitUpperDoorOpenLoad")]
        AwaitUpperDoorOpenLoad = 19,

        /// <summary>
        /// AwaitNestClampOpenLoad.
        /// </summary>
        [EnumMember(Value = "AwaitNestClampOpenLoad")]
        AwaitNestClampOpenLoad = 20,

        /// <summary>
        /// AwaitFlowCellBarcodeScan.
        /// </summary>
        [EnumMember(Value = "AwaitFlowCellBarcodeScan")]
        AwaitFlowCellBarcodeScan = 21,

        /// <summary>
        /// ValidateKnownBarcode.
        /// </summary>
        [EnumMember(Value = "ValidateKnownBarcode")]
        ValidateKnownBarcode = 22,

        /// <summary>
        /// AwaitUnknownBarcode.
        /// </summary>
        [EnumMember(Value = "AwaitUnknownBarcode")]
        AwaitUnknownBarcode = 23,

        /// <summary>
        /// AwaitFlowCellInsert.
        /// </summary>
        [EnumMember(Value = "AwaitFlowCellInsert")]
        AwaitFlowCellInsert = 24,

        /// <summary>
        /// AwaitNestClampCloseLoad.
        /// </summary>
        [EnumMember(Value = "AwaitNestClampCloseLoad")]
        AwaitNestClampCloseLoad = 25,

        /// <summary>
        /// ReplaceBulkReagents.
        /// </summary>
        [EnumMember(Value = "ReplaceBulkReagents")]
        ReplaceBulkReagents = 26,

        /// <summary>
        /// AwaitRemoveBottles.
        /// </summary>
        [EnumMember(Value = "AwaitRemoveBottles")]
        AwaitRemoveBottles = 27,

        /// <summary>
        /// AwaitLoadBottles.
        /// </summary>
        [EnumMember(Value = "AwaitLoadBottles")]
        AwaitLoadBottles = 28,

        /// <summary>
        /// AwaitBottleRemoveInvalid.
        /// </summary>
        [EnumMember(Value = "AwaitBottleRemoveInvalid")]
        AwaitBottleRemoveInvalid = 29,

        /// <summary>
        /// AwaitBottleRemoveIncompatible.
        /// </summary>
        [EnumMember(Value = "AwaitBottleRemoveIncompatible")]
        AwaitBottleRemoveIncompatible = 30,

        /// <summary>
        /// AwaitBottleRemoveUsed.
        /// </summary>
        [EnumMember(Value = "AwaitBottleRemoveUsed")]
        AwaitBottleRemoveUsed = 31,

        /// <summary>
        /// AwaitCloseUpperDoor.
        /// </summary>
        [EnumMember(Value = "AwaitCloseUpperDoor")]
        AwaitCloseUpperDoor = 32,

        /// <summary>
        /// ConfirmRun.
        /// </summary>
        [EnumMember(Value = "ConfirmRun")]
        ConfirmRun = 33,

        /// <summary>
        /// AwaitConfirmRun.
        /// </summary>
        [EnumMember(Value = "AwaitConfirmRun")]
        AwaitConfirmRun = 34,

        /// <summary>
        /// DeckValidation.
        /// </summary>
        [EnumMember(Value = "DeckValidation")]
        DeckValidation = 35,

        /// <summary>
        /// AwaitDeckValidation.
        /// </summary>
        [EnumMember(Value = "AwaitDeckValidation")]
        AwaitDeckValidation = 36,

        /// <summary>
        /// ReplaceReagentTray.
        /// </summary>
        [EnumMember(Value = "ReplaceReagentTray")]
        ReplaceReagentTray = 37,

        /// <summary>
        /// AwaitTrayDoorUnlock.
        /// </summary>
        [EnumMember(Value = "AwaitTrayDoorUnlock")]
        AwaitTrayDoorUnlock = 38,

        /// <summary>
        /// AwaitTrayDoorOpen.
        /// </summary>
        [EnumMember(Value = "AwaitTrayDoorOpen")]
        AwaitTrayDoorOpen = 39,

        /// <summary>
        /// AwaitTrayRemove.
        /// </summary>
        [EnumMember(Value = "AwaitTrayRemove")]
        AwaitTrayRemove = 40,

        /// <summary>
        /// AwaitTrayPresent.
        /// </summary>
        [EnumMember(Value = "AwaitTrayPresent")]
        AwaitTrayPresent = 41,

        /// <summary>
        /// ValidateTrayType.
        /// </summary>
        [EnumMember(Value = "ValidateTrayType")]
        ValidateTrayType = 42,

        /// <summary>
        /// AwaitTrayRemoveInvalid.
        /// </summary>
        [EnumMember(Value = "AwaitTrayRemoveInvalid")]
        AwaitTrayRemoveInvalid = 43,

        /// <summary>
        /// AwaitTrayRemoveUsed.
        /// </summary>
        [EnumMember(Value = "AwaitTrayRemoveUsed")]
        AwaitTrayRemoveUsed = 44,

        /// <summary>
        /// AwaitTrayRemoveNotInserted.
        /// </summary>
        [EnumMember(Value = "AwaitTrayRemoveNotInserted")]
        AwaitTrayRemoveNotInserted = 45,

        /// <summary>
        /// AwaitTrayConfirmInsufficient.
        /// </summary>
        [EnumMember(Value = "AwaitTrayConfirmInsufficient")]
        AwaitTrayConfirmInsufficient = 46,

        /// <summary>
        /// AwaitTrayRemoveIncompatible.
        /// </summary>
        [EnumMember(Value = "AwaitTrayRemoveIncompatible")]
        AwaitTrayRemoveIncompatible = 47,

        /// <summary>
        /// AwaitTrayConfirmLowCapacity.
        /// </summary>
        [EnumMember(Value = "AwaitTrayConfirmLowCapacity")]
        AwaitTrayConfirmLowCapacity = 48,

        /// <summary>
        /// AwaitTrayDoorClose.
        /// </summary>
        [EnumMember(Value = "AwaitTrayDoorClose")]
        AwaitTrayDoorClose = 49,

        /// <summary>
        /// TissueFindScanSetupAcquire.
        /// </summary>
        [EnumMember(Value = "TissueFindScanSetupAcquire")]
        TissueFindScanSetupAcquire = 50,

        /// <summary>
        /// AwaitTissueFindScanSetupAcquire.
        /// </summary>
        [EnumMember(Value = "AwaitTissueFindScanSetupAcquire")]
        AwaitTissueFindScanSetupAcquire = 51,

        /// <summary>
        /// ScanAreaSelection.
        /// </summary>
        [EnumMember(Value = "ScanAreaSelection")]
        ScanAreaSelection = 52,

        /// <summary>
        /// AwaitScanAreaSelection.
        /// </summary>
        [EnumMember(Value = "AwaitScanAreaSelection")]
        AwaitScanAreaSelection = 53,

        /// <summary>
        /// PreviewScan.
        /// </summary>
        [EnumMember(Value = "PreviewScan")]
        PreviewScan = 54,

        /// <summary>
        /// AwaitPreviewScan.
        /// </summary>
        [EnumMember(Value = "AwaitPreviewScan")]
        AwaitPreviewScan = 55,

        /// <summary>
        /// FovSelection.
        /// </summary>
        [EnumMember(Value = "FovSelection")]
        FovSelection = 56,

        /// <summary>
        /// AwaitFovSelection.
        /// </summary>
        [EnumMember(Value = "AwaitFovSelection")]
        AwaitFovSelection = 57,

        /// <summary>
        /// Cycling.
        /// </summary>
        [EnumMember(Value = "Cycling")]
        Cycling = 58,

        /// <summary>
        /// AwaitCycling.
        /// </summary>
        [EnumMember(Value = "AwaitCycling")]
        AwaitCycling = 59,

        /// <summary>
        /// CleanSetup.
        /// </summary>
        [EnumMember(Value = "CleanSetup")]
        CleanSetup = 60,

        /// <summary>
        /// AwaitTrayDoorUnlockClean.
        /// </summary>
        [EnumMember(Value = "AwaitTrayDoorUnlockClean")]
        AwaitTrayDoorUnlockClean = 61,

        /// <summary>
        /// AwaitTrayDoorOpenClean.
        /// </summary>
        [EnumMember(Value = "AwaitTrayDoorOpenClean")]
        AwaitTrayDoorOpenClean = 62,

        /// <summary>
        /// AwaitTrayRemoveClean.
        /// </summary>
        [EnumMember(Value = "AwaitTrayRemoveClean")]
        AwaitTrayRemoveClean = 63,

        /// <summary>
        /// AwaitTrayRemoveInvalidClean.
        /// </summary>
        [EnumMember(Value = "AwaitTrayRemoveInvalidClean")]
        AwaitTrayRemoveInvalidClean = 64,

        /// <summary>
        /// AwaitTrayRemoveUsedClean.
        /// </summary>
        [EnumMember(Value = "AwaitTrayRemoveUsedClean")]
        AwaitTrayRemoveUsedClean = 65,

        /// <summary>
        /// AwaitTrayRemoveNotInsertedClean.
        /// </summary>
        [EnumMember(Value = "AwaitTrayRemoveNotInsertedClean")]
        AwaitTrayRemoveNotInsertedClean = 66,

        /// <summary>
        /// AwaitTrayPresentClean.
        /// </summary>
        [EnumMember(Value = "AwaitTrayPresentClean")]
        AwaitTrayPresentClean = 67,

        /// <summary>
        /// ValidateTrayTypeClean.
        /// </summary>
        [EnumMember(Value = "ValidateTrayTypeClean")]
        ValidateTrayTypeClean = 68,

        /// <summary>
        /// AwaitTrayDoorCloseClean.
        /// </summary>
        [EnumMember(Value = "AwaitTrayDoorCloseClean")]
        AwaitTrayDoorCloseClean = 69,

        /// <summary>
        /// Cleaning.
        /// </summary>
        [EnumMember(Value = "Cleaning")]
        Cleaning = 70,

        /// <summary>
        /// AwaitCleaning.
        /// </summary>
        [EnumMember(Value = "AwaitCleaning")]
        AwaitCleaning = 71,

        /// <summary>
        /// UnloadEmptyWaste.
        /// </summary>
        [EnumMember(Value = "UnloadEmptyWaste")]
        UnloadEmptyWaste = 72,

        /// <summary>
        /// AwaitOpenWasteDoorUnload.
        /// </summary>
        [EnumMember(Value = "AwaitOpenWasteDoorUnload")]
        AwaitOpenWasteDoorUnload = 73,

        /// <summary>
        /// AwaitRemoveWasteBottleUnload.
        /// </summary>
        [EnumMember(Value = "AwaitRemoveWasteBottleUnload")]
        AwaitRemoveWasteBottleUnload = 74,

        /// <summary>
        /// AwaitLoadWasteBottleUnload.
        /// </summary>
        [EnumMember(Value = "AwaitLoadWasteBottleUnload")]
        AwaitLoadWasteBottleUnload = 75,

        /// <summary>
        /// CheckWasteConnectionUnload.
        /// </summary>
        [EnumMember(Value = "CheckWasteConnectionUnload")]
        CheckWasteConnectionUnload = 76,

        /// <summary>
        /// AwaitCloseWasteDoorUnload.
        /// </summary>
        [EnumMember(Value = "AwaitCloseWasteDoorUnload")]
        AwaitCloseWasteDoorUnload = 77,

        /// <summary>
        /// AwaitUserReconnectOpenUnload.
        /// </summary>
        [EnumMember(Value = "AwaitUserReconnectOpenUnload")]
        AwaitUserReconnectOpenUnload = 78,

        /// <summary>
        /// AwaitUserReconnectCloseUnload.
        /// </summary>
        [EnumMember(Value = "AwaitUserReconnectCloseUnload")]
        AwaitUserReconnectCloseUnload = 79,

        /// <summary>
        /// UnloadFlowCells.
        /// </summary>
        [EnumMember(Value = "UnloadFlowCells")]
        UnloadFlowCells = 80,

        /// <summary>
        /// AwaitUnloadFlowCells.
        /// </summary>
        [EnumMember(Value = "AwaitUnloadFlowCells")]
        AwaitUnloadFlowCells = 81,

        /// <summary>
        /// RunComplete.
        /// </summary>
        [EnumMember(Value = "RunComplete")]
        RunComplete = 82,


        /// <summary>
        /// CriticalError.
        /// </summary>
        [EnumMember(Value = "CriticalError")]
        CriticalError = 83,

        /// <summary>
        /// RecoveringError.
        /// </summary>
        [EnumMember(Value = "RecoveringError")]
        RecoveringError = 84,

        /// <summary>
        /// AwaitCyclingHDSRestart.
        /// </summary>
        [EnumMember(Value = "AwaitCyclingHDSRestart")]
        AwaitCyclingHDSRestart = 85,

        /// <summary>
        /// RecoveringErrorDeckUserIntervention.
        /// </summary>
        [EnumMember(Value = "RecoveringErrorDeckUserIntervention")]
        RecoveringErrorDeckUserIntervention = 86,

        /// <summary>
        /// AwaitRecoveringErrorDeckUserIntervention.
        /// </summary>
        [EnumMember(Value = "AwaitRecoveringErrorDeckUserIntervention")]
        AwaitRecoveringErrorDeckUserIntervention = 87,

        /// <summary>
        /// RecoveringErrorTrayUserIntervention.
        /// </summary>
        [EnumMember(Value = "RecoveringErrorTrayUserIntervention")]
        RecoveringErrorTrayUserIntervention = 88,

        /// <summary>
        /// AwaitRecoveringErrorTrayUserIntervention.
        /// </summary>
        [EnumMember(Value = "AwaitRecoveringErrorTrayUserIntervention")]
        AwaitRecoveringErrorTrayUserIntervention = 89,

        /// <summary>
        /// RecoveringErrorWasteUserIntervention.
        /// </summary>
        [EnumMember(Value = "RecoveringErrorWasteUserIntervention")]
        RecoveringErrorWasteUserIntervention = 90,

        /// <summary>
        /// AwaitRecoveringErrorWasteUserIntervention.
        /// </summary>
        [EnumMember(Value = "AwaitRecoveringErrorWasteUserIntervention")]
        AwaitRecoveringErrorWasteUserIntervention = 91,

        /// <summary>
        /// RecoveringErrorDispatchResume.
        /// </summary>
        [EnumMember(Value = "RecoveringErrorDispatchResume")]
        RecoveringErrorDispatchResume = 92,

        /// <summary>
        /// AbortingRun.
        /// </summary>
        [EnumMember(Value = "AbortingRun")]
        AbortingRun = 93,

        /// <summary>
        /// Faulted.
        /// </summary>
        [EnumMember(Value = "Faulted")]
        Faulted = 94,

        /// <summary>
        /// Stopping.
        /// </summary>
        [EnumMember(Value = "Stopping")]
        Stopping = 95,

        /// <summary>
        /// Stopped.
        /// </summary>
        [EnumMember(Value = "Stopped")]
        Stopped = 96,

        /// <summary>
        /// OnDemandCleanProcessing.
        /// </summary>
        [EnumMember(Value = "OnDemandCleanProcessing")]
        OnDemandCleanProcessing = 97,

        /// <summary>
        /// OnDemandCleanLoadInstrument.
        /// </summary>
        [EnumMember(Value = "OnDemandCleanLoadInstrument")]
        OnDemandCleanLoadInstrument = 98,

        /// <summary>
        /// OnDemandCleanLoadUpperDeck.
        /// </summary>
        [EnumMember(Value = "OnDemandCleanLoadUpperDeck")]
        OnDemandCleanLoadUpperDeck = 99,

        /// <summary>
        /// AwaitOnDemandCleanLoadUpperDeck.
        /// </summary>
        [EnumMember(Value = "AwaitOnDemandCleanLoadUpperDeck")]
        AwaitOnDemandCleanLoadUpperDeck = 100,

        /// <summary>
        /// OnDemandCleanLoadCleaningTray.
        /// </summary>
        [EnumMember(Value = "OnDemandCleanLoadCleaningTray")]
        OnDemandCleanLoadCleaningTray = 101,

        /// <summary>
        /// AwaitOnDemandCleanTrayDoorUnlock.
        /// </summary>
        [EnumMember(Value = "AwaitOnDemandCleanTrayDoorUnlock")]
        AwaitOnDemandCleanTrayDoorUnlock = 102,

        /// <summary>
        /// AwaitOnDemandCleanLoadCleaningTray.
        /// </summary>
        [EnumMember(Value = "AwaitOnDemandCleanLoadCleaningTray")]
        AwaitOnDemandCleanLoadCleaningTray = 103,

        /// <summary>
        /// OnDemandCleanEmptyWaste.
        /// </summary>
        [EnumMember(Value = "OnDemandCleanEmptyWaste")]
        OnDemandCleanEmptyWaste = 104,

        /// <summary>
        /// AwaitOnDemandCleanEmptyWaste.
        /// </summary>
        [EnumMember(Value = "AwaitOnDemandCleanEmptyWaste")]
        AwaitOnDemandCleanEmptyWaste = 105,

        /// <summary>
        /// OnDemandCleanAutomation.
        /// </summary>
        [EnumMember(Value = "OnDemandCleanAutomation")]
        OnDemandCleanAutomation = 106,

        /// <summary>
        /// AwaitOnDemandCleanAutomation.
        /// </summary>
        [EnumMember(Value = "AwaitOnDemandCleanAutomation")]
        AwaitOnDemandCleanAutomation = 107,

        /// <summary>
        /// OnDemandCleanUnloadInstrument.
        /// </summary>
        [EnumMember(Value = "OnDemandCleanUnloadInstrument")]
        OnDemandCleanUnloadInstrument = 108,

        /// <summary>
        /// OnDemandCleanUnloadFlowCells.
        /// </summary>
        [EnumMember(Value = "OnDemandCleanUnloadFlowCells")]
        OnDemandCleanUnloadFlowCells = 109,

        /// <summary>
        /// AwaitOnDemandCleanUnloadFlowCells.
        /// </summary>
        [EnumMember(Value = "AwaitOnDemandCleanUnloadFlowCells")]
        AwaitOnDemandCleanUnloadFlowCells = 110,

        /// <summary>
        /// OnDemandCleanComplete.
        /// </summary>
        [EnumMember(Value = "OnDemandCleanComplete")]
        OnDemandCleanComplete = 111,

        /// <summary>
        /// GeneralUnloadInstrumentProcessing.
        /// </summary>
        [EnumMember(Value = "GeneralUnloadInstrumentProcessing")]
        GeneralUnloadInstrumentProcessing = 112,

        /// <summary>
        /// GeneralUnloadFlowCells.
        /// </summary>
        [EnumMember(Value = "GeneralUnloadFlowCells")]
        GeneralUnloadFlowCells = 113,

        /// <summary>
        /// AwaitGeneralUnloadFlowCells.
        /// </summary>
        [EnumMember(Value = "AwaitGeneralUnloadFlowCells")]
        AwaitGeneralUnloadFlowCells = 114,

        /// <summary>
        /// GeneralUnloadInstrumentComplete.
        /// </summary>
        [EnumMember(Value = "GeneralUnloadInstrumentComplete")]
        GeneralUnloadInstrumentComplete = 115,

        /// <summary>
        /// GeneralUnloadReagentTrayProcessing.
        /// </summary>
        [EnumMember(Value = "GeneralUnloadReagentTrayProcessing")]
        GeneralUnloadReagentTrayProcessing = 116,

        /// <summary>
        /// GeneralUnloadReagentTray.
        /// </summary>
        [EnumMember(Value = "GeneralUnloadReagentTray")]
        GeneralUnloadReagentTray = 117,

        /// <summary>
        /// AwaitGeneralUnloadReagentTrayDoorUnlock.
        /// </summary>
        [EnumMember(Value = "AwaitGeneralUnloadReagentTrayDoorUnlock")]
        AwaitGeneralUnloadReagentTrayDoorUnlock = 118,

        /// <summary>
        /// AwaitGeneralUnloadReagentTray.
        /// </summary>
        [EnumMember(Value = "AwaitGeneralUnloadReagentTray")]
        AwaitGeneralUnloadReagentTray = 119,

        /// <summary>
        /// GeneralUnloadReagentTrayComplete.
        /// </summary>
        [EnumMember(Value = "GeneralUnloadReagentTrayComplete")]
        GeneralUnloadReagentTrayComplete = 120,

        /// <summary>
        /// AwaitUnloadEmptyWaste.
        /// </summary>
        [EnumMember(Value = "AwaitUnloadEmptyWaste")]
        AwaitUnloadEmptyWaste = 121,

        /// <summary>
        /// AwaitLoadCleaningTray.
        /// </summary>
        [EnumMember(Value = "AwaitLoadCleaningTray")]
        AwaitLoadCleaningTray = 122,

        /// <summary>
        /// AwaitLoadCleaningFlowCells.
        /// </summary>
        [EnumMember(Value = "AwaitLoadCleaningFlowCells")]
        AwaitLoadCleaningFlowCells = 123,

        /// <summary>
        /// AwaitLoadCleaningBottle.
        /// </summary>
        [EnumMember(Value = "AwaitLoadCleaningBottle")]
        AwaitLoadCleaningBottle = 124,

        /// <summary>
        /// AwaitOnDemandCleanLoadBottle.
        /// </summary>
        [EnumMember(Value = "AwaitOnDemandCleanLoadBottle")]
        AwaitOnDemandCleanLoadBottle = 125,

        /// <summary>
        /// RecoveringErrorEndOfRunCleaningUserIntervention.
        /// </summary>
        [EnumMember(Value = "RecoveringErrorEndOfRunCleaningUserIntervention")]
        RecoveringErrorEndOfRunCleaningUserIntervention = 126,

        /// <summary>
        /// AwaitRecoveringErrorEndOfRunCleaningUserIntervention.
        /// </summary>
        [EnumMember(Value = "AwaitRecoveringErrorEndOfRunCleaningUserIntervention")]
        AwaitRecoveringErrorEndOfRunCleaningUserIntervention = 127,

        /// <summary>
        /// RecoveringErrorODCCleaningUserIntervention.
        /// </summary>
        [EnumMember(Value = "RecoveringErrorODCCleaningUserIntervention")]
        RecoveringErrorODCCleaningUserIntervention = 128,

        /// <summary>
        /// AwaitRecoveringErrorODCCleaningUserIntervention.
        /// </summary>
        [EnumMember(Value = "AwaitRecoveringErrorODCCleaningUserIntervention")]
        AwaitRecoveringErrorODCCleaningUserIntervention = 129,
        /// <summary>
        /// Continues the explicit numbering at 130, one past the previous member at 129, which
        /// keeps the 0 to 150 range unbroken. The attribute's Value string is separate from the
        /// identifier, so renaming the member while leaving this string alone keeps the serialized
        /// text the same, and changing the string alone changes the text without touching the
        /// integer 130.
        /// </summary>
        [EnumMember(Value = "AwaitAutomatedScanControlHandler")]
        AwaitAutomatedScanControlHandler = 130,
        /// <summary>
        /// Value 131, with the string "AwaitAutIntensity" spelled exactly like the member. Any
        /// text-based lookup has to use this spelling to resolve to the number.
        /// </summary>
        [EnumMember(Value = "AwaitAutIntensity")]
        AwaitAutIntensity = 131,
        /// <summary>
        /// Value 132 stands apart from FovSelection at 56 and AwaitFovSelection at 57, and it has
        /// its own string. A check written against 57 or "AwaitFovSelection" will therefore never
        /// match this state, and code that should treat both alike has to test both values.
        /// </summary>
        [EnumMember(Value = "AwaitFovSelection2")]
        AwaitFovSelection2 = 132,
        /// <summary>
        /// Value 133, separate from TissueFindScanSetupAcquire at 50 and
        /// AwaitTissueFindScanSetupAcquire at 51. It shares the "TissueFind" wording with those
        /// members but has its own number and string, so a comparison against either of them does
        /// not match it.
        /// </summary>
        [EnumMember(Value = "AwaitTissueFindAutofocus")]
        AwaitTissueFindAutofocus = 133,
        /// <summary>
        /// Value 134, the member just before the numbered AwaitTrayPresentWash series. Unlike those
        /// members, its name opens with "Debug" and has no "Await" prefix. The trailing 1 is part
        /// of the name and string only and does not equal the integer.
        /// </summary>
        [EnumMember(Value = "DebugWashTrayPresent1")]
        DebugWashTrayPresent1 = 134,
        /// <summary>
        /// First of three numbered wash states, 135 to 137. Within this run the name suffix equals
        /// the value minus 134, so AwaitTrayPresentWash1 is 135 - 134 = 1. This relation holds only
        /// while these three numbers stay as they are.
        /// </summary>
        [EnumMember(Value = "AwaitTrayPresentWash1")]
        AwaitTrayPresentWash1 = 135,
        /// <summary>
        /// Value 136; using the rule from the first wash state, 136 - 134 = 2 matches the suffix.
        /// The state is distinct from AwaitTrayPresent at 41 and AwaitTrayPresentClean at 67, so
        /// checks on those values do not cover it.
        /// </summary>
        [EnumMember(Value = "AwaitTrayPresentWash2")]
        AwaitTrayPresentWash2 = 136,
        /// <summary>
        /// Value 137 ends the wash series, giving 137 - 134 = 3. The next member starts a different
        /// series at 138, so a range test meant to cover only the wash states would run from 135 to
        /// 137 inclusive.
        /// </summary>
        [EnumMember(Value = "AwaitTrayPresentWash3")]
        AwaitTrayPresentWash3 = 137,
        /// <summary>
        /// First of five numbered bath states, 138 to 142. Here the name suffix equals the value
        /// minus 137, so AwaitTrayPresentSsbBath1 is 138 - 137 = 1. This run sits directly after
        /// the wash series with no gap between them.
        /// </summary>
        [EnumMember(Value = "AwaitTrayPresentSsbBath1")]
        AwaitTrayPresentSsbBath1 = 138,
        /// <summary>
        /// Value 139, giving 139 - 137 = 2 under the bath series rule. The string is the member
        /// name exactly, casing included, so "SsbBath" must be written with that capitalisation in
        /// any text that is parsed back.
        /// </summary>
        [EnumMember(Value = "AwaitTrayPresentSsbBath2")]
        AwaitTrayPresentSsbBath2 = 139,
        /// <summary>
        /// Value 140, the third bath state, since 140 - 137 = 3. Like the other members in the
        /// series, it has its own number and string and shares nothing with the base tray states
        /// other than the wording of its name.
        /// </summary>
        [EnumMember(Value = "AwaitTrayPresentSsbBath3")]
        AwaitTrayPresentSsbBath3 = 140,
        /// <summary>
        /// Value 141, the fourth bath state, 141 - 137 = 4. Adding another bath state in the middle
        /// of this run would need renumbering, and renumbering would shift every later value down
        /// to 150.
        /// </summary>
        [EnumMember(Value = "AwaitTrayPresentSsbBath4")]
        AwaitTrayPresentSsbBath4 = 141,
        /// <summary>
        /// Value 142 closes the bath series at 142 - 137 = 5. A range test covering only the bath
        /// states would therefore run from 138 to 142 inclusive.
        /// </summary>
        [EnumMember(Value = "AwaitTrayPresentSsbBath5")]
        AwaitTrayPresentSsbBath5 = 142,
        /// <summary>
        /// Value 143, right after AwaitTrayPresentSsbBath5 at 142. The two names share the digit 5
        /// but have different numbers and strings, so matching on one never matches the other.
        /// </summary>
        [EnumMember(Value = "DebugSsbBathTrayPresent5")]
        DebugSsbBathTrayPresent5 = 143,
        /// <summary>
        /// Value 144, distinct from UnloadEmptyWaste at 72 and AwaitUnloadEmptyWaste at 121. Here
        /// "Debug" is a suffix, whereas members such as DebugWashTrayPresent1 use it as a prefix,
        /// so a name-based filter has to account for both placements.
        /// </summary>
        [EnumMember(Value = "UnloadEmptyWasteDebug")]
        UnloadEmptyWasteDebug = 144,
        /// <summary>
        /// Value 145, distinct from UnloadFlowCells at 80, AwaitUnloadFlowCells at 81 and the
        /// general and on-demand flow cell unload states. Comparisons against any of those numbers
        /// exclude it.
        /// </summary>
        [EnumMember(Value = "UnloadFlowCellsDebug")]
        UnloadFlowCellsDebug = 145,
        /// <summary>
        /// Value 146, separate from CleanSetup at 60. Despite the shared "CleanSetup" wording, this
        /// member is neither an alias nor a variant resolved by the serializer. It is an
        /// independent value with its own string.
        /// </summary>
        [EnumMember(Value = "EndCleanSetup")]
        EndCleanSetup = 146,
        /// <summary>
        /// Value 147, named without a trailing number, while the related member at 149 ends in 2.
        /// The two are different values with different strings.
        /// </summary>
        [EnumMember(Value = "DebugWashUnloadEmptyWaste")]
        DebugWashUnloadEmptyWaste = 147,
        /// <summary>
        /// Value 148, sitting between the two DebugWashUnloadEmptyWaste members at 147 and 149. The
        /// trailing 1 is part of the name and string and is not tied to the integer.
        /// </summary>
        [EnumMember(Value = "DebugWashUnloadFlowCells1")]
        DebugWashUnloadFlowCells1 = 148,
        /// <summary>
        /// Value 149, the second of the DebugWashUnloadEmptyWaste pair, with its number two above
        /// the unsuffixed member at 147. The string includes the 2 exactly as in the member name.
        /// </summary>
        [EnumMember(Value = "DebugWashUnloadEmptyWaste2")]
        DebugWashUnloadEmptyWaste2 = 149,
        /// <summary>
        /// Value 150 is the highest defined state, so the named range is 0 to 150, which is 151
        /// values. Casting any other int to this enum still succeeds in C# but yields an unnamed
        /// value for which Enum.IsDefined returns false. The trailing comma after this member is
        /// allowed by the language and adds nothing.
        /// </summary>
        [EnumMember(Value = "DebugWashUnloadFlowCells2")]
        DebugWashUnloadFlowCells2 = 150,
    }
}
