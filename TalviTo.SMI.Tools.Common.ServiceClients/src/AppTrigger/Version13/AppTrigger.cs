using System.Runtime.Serialization;

namespace TalviTo.SMI.Tools.Common.ServiceClients.AppTrigger.Version13
{
    /// <summary>
    /// Specifies the list of commands that can be submitted to the application service
    /// </summary>
    public enum AppTrigger
    {
        /// <summary>
        /// StartMachine Commmand
        /// </summary>
        [EnumMember(Value = "StartMachine")]
        StartMachine = 0,

        /// <summary>
        /// StartCompleted Commmand
        /// </summary>
        [EnumMember(Value = "StartCompleted")]
        StartCompleted = 1,

        /// <summary>
        /// Fault Commmand
        /// </summary>
        [EnumMember(Value = "Fault")]
        Fault = 2,

        /// <summary>
        /// EnterIdle Commmand
        /// </summary>
        [EnumMember(Value = "EnterIdle")]
        EnterIdle = 3,

        /// <summary>
        /// StartRunSetup Commmand
        /// </summary>
        [EnumMember(Value = "StartRunSetup")]
        StartRunSetup = 4,

        /// <summary>
        /// ShowRunLanding Command
        /// </summary>
        [EnumMember(Value = "ShowRunLanding")]
        ShowRunLanding = 5,

        /// <summary>
        /// ShowRunLandingWithCreate Command
        /// </summary>
        [EnumMember(Value = "ShowRunLandingWithCreate")]
        ShowRunLandingWithCreate = 6,

        /// <summary>
        /// ShowRunLandingWithSearch Command
        /// </summary>
        [EnumMember(Value = "ShowRunLandingWithSearch")]
        ShowRunLandingWithSearch = 7,

        /// <summary>
        /// ShowFlowcellCreate Command
        /// </summary>
        [EnumMember(Value = "ShowFlowcellCreate")]
        ShowFlowcellCreate = 8,

        /// <summary>
        /// ShowFlowcellSearch Command
        /// </summary>
        [EnumMember(Value = "ShowFlowcellSearch")]
        ShowFlowcellSearch = 9,

        /// <summary>
        /// BeginRunProcessing Command
        /// </summary>
        [EnumMember(Value = "BeginRunProcessing")]
        BeginRunProcessing = 10,

        /// <summary>
        /// StartLoadInstrument Command
        /// </summary>
        [EnumMember(Value = "StartLoadInstrument")]
        StartLoadInstrument = 11,

        /// <summary>
        /// StartEmptyWaste Command
        /// </summary>
        [EnumMember(Value = "StartEmptyWaste")]
        StartEmptyWaste = 12,

        /// <summary>
        /// StartOpenWasteDoor Command
        /// </summary>
        [EnumMember(Value = "StartOpenWasteDoor")]
        StartOpenWasteDoor = 13,

        /// <summary>
        /// StartRemoveWasteBottle Command
        /// </summary>
        [EnumMember(Value = "StartRemoveWasteBottle")]
        StartRemoveWasteBottle = 14,

        /// <summary>
        /// StartLoadWasteBottle Command
        /// </summary>
        [EnumMember(Value = "StartLoadWasteBottle")]
        StartLoadWasteBottle = 15,

        /// <summary>
        /// StartCheckWasteConnection Command
        /// </summary>
        [EnumMember(Value = "StartCheckWasteConnection")]
        StartCheckWasteConnection = 16,

        /// <summary>
        /// StartCloseWasteDoor Command
        /// </summary>
        [EnumMember(Value = "StartCloseWasteDoor")]
        StartCloseWasteDoor = 17,

        /// <summary>
        /// StartUserReconnectOpen Command
        /// </summary>
        [EnumMember(Value = "StartUserReconnectOpen")]
        StartUserReconnectOpen = 18,

        /// <summary>
        /// StartUserReconnectClose Command
        /// </summary>
        [EnumMember(Value = "StartUserReconnectClose")]
        StartUserReconnectClose = 19,

        /// <summary>
        /// StartLoadFlowCells Command
        /// </summary>
        [EnumMember(Value = "StartLoadFlowCells")]
        StartLoadFlowCells = 20,

        /// <summary>
        /// StartUpperDoorOpenLoad Command
        /// </summary>
        [EnumMember(Value = "StartUpperDoorOpenLoad")]
        StartUpperDoorOpenLoad = 21,

        /// <summary>
        /// StartNestClampOpenLoad Command
        /// </summary>
        [EnumMember(Value = "StartNestClampOpenLoad")]
        StartNestClampOpenLoad = 22,

        /// <summary>
        /// StartFlowCellBarcodeScan Command
        /// </summary>
        [EnumMember(Value = "StartFlowCellBarcodeScan")]
        StartFlowCellBarcodeScan = 23,

        /// <summary>
        /// StartValidateKnownBarcode Command
        /// </summary>
        [EnumMember(Value = "StartValidateKnownBarcode")]
        StartValidateKnownBarcode = 24,

        /// <summary>
        /// StartUnknownBarcode Command
        /// </summary>
        [EnumMember(Value = "StartUnknownBarcode")]
        StartUnknownBarcode = 25,

        /// <summary>
        /// StartFlowCellInsert Command
        /// </summary>
        [EnumMember(Value = "StartFlowCellInsert")]
        StartFlowCellInsert = 26,

        /// <summary>
        /// StartNestClampCloseLoad Command
        /// </summary>
        [EnumMember(Value = "StartNestClampCloseLoad")]
        StartNestClampCloseLoad = 27,

        /// <summary>
        /// StartReplaceBulkReagents Command
        /// </summary>
        [EnumMember(Value = "StartReplaceBulkReagents")]
        StartReplaceBulkReagents = 28,

        /// <summary>
        /// StartRemoveBottles Command
        /// </summary>
        [EnumMember(Value = "StartRemoveBottles")]
        StartRemoveBottles = 29,

        /// <summary>
        /// StartLoadBottles Command
        /// </summary>
        [EnumMember(Value = "StartLoadBottles")]
        StartLoadBottles = 30,

        /// <summary>
        /// StartBottleRemoveInvalid Command
        /// </summary>
        [EnumMember(Value = "StartBottleRemoveInvalid")]
        StartBottleRemoveInvalid = 31,

        /// <summary>
        /// StartBottleRemoveIncompatible Command
        /// </summary>
        [EnumMember(Value = "StartBottleRemoveIncompatible")]
        StartBottleRemoveIncompatible = 32,

        /// <summary>
        /// StartBottleRemoveUsed Command
        /// </summary>
        [EnumMember(Value = "StartBottleRemoveUsed")]
        StartBottleRemoveUsed = 33,

        /// <summary>
        /// StartCloseUpperDoor Command
        /// </summary>
        [EnumMember(Value = "StartCloseUpperDoor")]
        StartCloseUpperDoor = 34,

        /// <summary>
        /// StartConfirmRun Command
        /// </summary>
        [EnumMember(Value = "StartConfirmRun")]
        StartConfirmRun = 35,

        /// <summary>
        /// StartAwaitConfirmRun Command
        /// </summary>
        [EnumMember(Value = "StartAwaitConfirmRun")]
        StartAwaitConfirmRun = 36,

        /// <summary>
        /// StartDeckValidation Command
        /// </summary>
        [EnumMember(Value = "StartDeckValidation")]
        StartDeckValidation = 37,

        /// <summary>
        /// StartAwaitDeckValidation Command
        /// </summary>
        [EnumMember(Value = "StartAwaitDeckValidation")]
        StartAwaitDeckValidation = 38,

        /// <summary>
        /// StartReplaceReagentTray Command
        /// </summary>
        [EnumMember(Value = "StartReplaceReagentTray")]
        StartReplaceReagentTray = 39,

        /// <summary>
        /// StartTrayDoorUnlock Command
        /// </summary>
        [EnumMember(Value = "StartTrayDoorUnlock")]
        StartTrayDoorUnlock = 40,

        /// <summary>
        /// StartTrayDoorOpen Command
        /// </summary>
        [EnumMember(Value = "StartTrayDoorOpen")]
        StartTrayDoorOpen = 41,

        /// <summary>
        /// StartTrayRemove Command
        /// </summary>
        [EnumMember(Value = "StartTrayRemove")]
        StartTrayRemove = 42,

        /// <summary>
        /// StartTrayPresent Command
        /// </summary>
        [EnumMember(Value = "StartTrayPresent")]
        StartTrayPresent = 43,

        /// <summary>
        /// StartValidateTrayType Command
        /// </summary>
        [EnumMember(Value = "StartValidateTrayType")]
        StartValidateTrayType = 44,

        /// <summary>
        /// StartTrayRemoveInvalid Command
        /// </summary>
        [EnumMember(Value = "StartTrayRemoveInvalid")]
        StartTrayRemoveInvalid = 45,

        /// <summary>
        /// StartTrayRemoveUsed Command
        /// </summary>
        [EnumMember(Value = "StartTrayRemoveUsed")]
        StartTrayRemoveUsed = 46,

        /// <summary>
        /// StartTrayRemoveNotInserted Command
        /// </summary>
        [EnumMember(Value = "StartTrayRemoveNotInserted")]
        StartTrayRemoveNotInserted = 47,

        /// <summary>
        /// StartTrayRemoveIncompatible Command
        /// </summary>
        [EnumMember(Value = "StartTrayRemoveIncompatible")]
        StartTrayRemoveIncompatible = 48,

        /// <summary>
        /// StartTrayConfirmInsufficient Command
        /// </summary>
        [EnumMember(Value = "StartTrayConfirmInsufficient")]
        StartTrayConfirmInsufficient = 49,

        /// <summary>
        /// StartTrayConfirmLowCapacity Command
        /// </summary>
        [EnumMember(Value = "StartTrayConfirmLowCapacity")]
        StartTrayConfirmLowCapacity = 50,

        /// <summary>
        /// StartTrayDoorClose Command
        /// </summary>
        [EnumMember(Value = "StartTrayDoorClose")]
        StartTrayDoorClose = 51,

        /// <summary>
        /// StartTissueFindScanSetupAcquire Command
        /// </summary>
        [EnumMember(Value = "StartTissueFindScanSetupAcquire")]
        StartTissueFindScanSetupAcquire = 52,

        /// <summary>
        /// StartAwaitTissueFindScanSetupAcquire Command
        /// </summary>
        [EnumMember(Value = "StartAwaitTissueFindScanSetupAcquire")]
        StartAwaitTissueFindScanSetupAcquire = 53,

        /// <summary>
        /// StartScanAreaSelection Command
        /// </summary>
        [EnumMember(Value = "StartScanAreaSelection")]
        StartScanAreaSelection = 54,

        /// <summary>
        /// StartAwaitScanAreaSelection Command
        /// </summary>
        [EnumMember(Value = "StartAwaitScanAreaSelection")]
        StartAwaitScanAreaSelection = 55,

        /// <summary>
        /// StartPreviewScan Command
        /// </summary>
        [EnumMember(Value = "StartPreviewScan")]
        StartPreviewScan = 56,

        /// <summary>
        /// StartAwaitPreviewScan Command
        /// </summary>
        [EnumMember(Value = "StartAwaitPreviewScan")]
        StartAwaitPreviewScan = 57,

        /// <summary>
        /// StartFovSelection Command
        /// </summary>
        [EnumMember(Value = "StartFovSelection")]
        StartFovSelection = 58,

        /// <summary>
        /// StartAwaitFovSelection Command
        /// </summary>
        [EnumMember(Value = "StartAwaitFovSelection")]
        StartAwaitFovSelection = 59,

        /// <summary>
        /// StartCycling Command
        /// </summary>
        [EnumMember(Value = "StartCycling")]
        StartCycling = 60,

        /// <summary>
        /// StartAwaitCycling Command
        /// </summary>
        [EnumMember(Value = "StartAwaitCycling")]
        StartAwaitCycling = 61,

        /// <summary>
        /// StartCleanSetup Command
        /// </summary>
        [EnumMember(Value = "StartCleanSetup")]
        StartCleanSetup = 62,

        /// <summary>
        /// StartTrayDoorUnlockClean Command
        /// </summary>
        [EnumMember(Value = "StartTrayDoorUnlockClean")]
        StartTrayDoorUnlockClean = 63,

        /// <summary>
        /// StartTrayDoorOpenClean Command
        /// </summary>
        [EnumMember(Value = "StartTrayDoorOpenClean")]
        StartTrayDoorOpenClean = 64,

        /// <summary>
        /// StartTrayRemoveClean Command
        /// </summary>
        [EnumMember(Value = "StartTrayRemoveClean")]
        StartTrayRemoveClean = 65,

        /// <summary>
        /// StartTrayRemoveInvalidClean Command
        /// </summary>
        [EnumMember(Value = "StartTrayRemoveInvalidClean")]
        StartTrayRemoveInvalidClean = 66,

        /// <summary>
        /// StartTrayRemoveUsedClean Command
        /// </summary>
        [EnumMember(Value = "StartTrayRemoveUsedClean")]
        StartTrayRemoveUsedClean = 67,

        /// <summary>
        /// StartTrayRemoveNotInsertedClean Command
        /// </summary>
        [EnumMember(Value = "StartTrayRemoveNotInsertedClean")]
        StartTrayRemoveNotInsertedClean = 68,

        /// <summary>
        /// StartTrayPresentClean Command
        /// </summary>
        [EnumMember(Value = "StartTrayPresentClean")]
        StartTrayPresentClean = 69,

        /// <summary>
        /// StartValidateTrayTypeClean Command
        /// </summary>
        [EnumMember(Value = "StartValidateTrayTypeClean")]
        StartValidateTrayTypeClean = 70,

        /// <summary>
        /// StartTrayDoorCloseClean Command
        /// </summary>
        [EnumMember(Value = "StartTrayDoorCloseClean")]
        StartTrayDoorCloseClean = 71,

        /// <summary>
        /// StartCleaning Command
        /// </summary>
        [EnumMember(Value = "StartCleaning")]
        StartCleaning = 72,

        /// <summary>
        /// StartAwaitCleaning Command
        /// </summary>
        [EnumMember(Value = "StartAwaitCleaning")]
        StartAwaitCleaning = 73,

        /// <summary>
        /// StartUnloadEmptyWaste Command
        /// </summary>
        [EnumMember(Value = "StartUnloadEmptyWaste")]
        StartUnloadEmptyWaste = 74,

        /// <summary>
        /// StartOpenWasteDoorUnload Command
        /// </summary>
        [EnumMember(Value = "StartOpenWasteDoorUnload")]
        StartOpenWasteDoorUnload = 75,

        /// <summary>
        /// StartRemoveWasteBottleUnload Command
        /// </summary>
        [EnumMember(Value = "StartRemoveWasteBottleUnload")]
        StartRemoveWasteBottleUnload = 76,

        /// <summary>
        /// StartLoadWasteBottleUnload Command
        /// </summary>
        [EnumMember(Value = "StartLoadWasteBottleUnload")]
        StartLoadWasteBottleUnload = 77,

        /// <summary>
        /// StartCheckWasteConnectionUnload Command
        /// </summary>
        [EnumMember(Value = "StartCheckWasteConnectionUnload")]
        StartCheckWasteConnectionUnload = 78,

        /// <summary>
        /// StartCloseWasteDoorUnload Command
        /// </summary>
        [EnumMember(Value = "StartCloseWasteDoorUnload")]
        StartCloseWasteDoorUnload = 79,

        /// <summary>
        /// StartUserReconnectOpenUnload Command
        /// </summary>
        [EnumMember(Value = "StartUserReconnectOpenUnload")]
        StartUserReconnectOpenUnload = 80,

        /// <summary>
        /// StartUserReconnectCloseUnload Command
        /// </summary>
        [EnumMember(Value = "StartUserReconnectCloseUnload")]
        StartUserReconnectCloseUnload = 81,

        /// <summary>
        /// StartUnloadFlowCells Command
        /// </summary>
        [EnumMember(Value = "StartUnloadFlowCells")]
        StartUnloadFlowCells = 82,

        /// <summary>
        /// StartAwaitUnloadFlowCells Command
        /// </summary>
        [EnumMember(Value = "StartAwaitUnloadFlowCells")]
        StartAwaitUnloadFlowCells = 83,

        /// <summary>
        /// StartRunComplete Command
        /// </summary>
        [EnumMember(Value = "StartRunComplete")]
        StartRunComplete = 84,

        /// <summary>
        /// UnrecoverableError Command
        /// </summary>
        [EnumMember(Value = "UnrecoverableError")]
        UnrecoverableError = 85,

        /// <summary>
        /// ErrorEvent Command
        /// </summary>
        [EnumMember(Value = "ErrorEvent")]
        ErrorEvent = 86,

        /// <summary>
        /// AbortRun Command
        /// </summary>
        [EnumMember(Value = "AbortRun")]
        AbortRun = 87,

        /// <summary>
        /// RecoverError Command
        /// </summary>
        [EnumMember(Value = "RecoverError")]
        RecoverError = 88,

        /// <summary>
        /// StartRecoveringErrorDeckUserIntervention Command
        /// </summary>
        [EnumMember(Value = "StartRecoveringErrorDeckUserIntervention")]
        StartRecoveringErrorDeckUserIntervention = 89,

        /// <summary>
        /// StartAwaitRecoveringErrorDeckUserIntervention Command
        /// </summary>
        [EnumMember(Value = "StartAwaitRecoveringErrorDeckUserIntervention")]
        StartAwaitRecoveringErrorDeckUserIntervention = 90,

        /// <summary>
        /// StartRecoveringErrorTrayUserIntervention Command
        /// </summary>
        [EnumMember(Value = "StartRecoveringErrorTrayUserIntervention")]
        StartRecoveringErrorTrayUserIntervention = 91,

        /// <summary>
        /// StartAwaitRecoveringErrorTrayUserIntervention Command
        /// </summary>
        [EnumMember(Value = "StartAwaitRecoveringErrorTrayUserIntervention")]
        StartAwaitRecoveringErrorTrayUserIntervention = 92,

        /// <summary>
        /// StartRecoveringErrorWasteUserIntervention Command
        /// </summary>
        [EnumMember(Value = "StartRecoveringErrorWasteUserIntervention")]
        StartRecoveringErrorWasteUserIntervention = 93,

        /// <summary>
        /// StartAwaitRecoveringErrorWasteUserIntervention Command
        /// </summary>
        [EnumMember(Value = "StartAwaitRecoveringErrorWasteUserIntervention")]
        StartAwaitRecoveringErrorWasteUserIntervention = 94,

        /// <summary>
        /// StartRecoveringErrorDispatchResume Command
        /// </summary>
        [EnumMember(Value = "StartRecoveringErrorDispatchResume")]
        StartRecoveringErrorDispatchResume = 95,

        /// <summary>
        /// RecoverErrorHdsRestart Command
        /// </summary>
        [EnumMember(Value = "RecoverErrorHdsRestart")]
        RecoverErrorHdsRestart = 96,

        /// <summary>
        /// ResumeCycling Command
        /// </summary>
        [EnumMember(Value = "ResumeCycling")]
        ResumeCycling = 97,

        /// <summary>
        /// StopMachine Command
        /// </summary>
        [EnumMember(Value = "StopMachine")]
        StopMachine = 98,

        /// <summary>
        /// StopCompleted Command
        /// </summary>
        [EnumMember(Value = "StopCompleted")]
        StopCompleted = 99,

        /// <summary>
        /// StartOnDemandCleanProcessing Command
        /// </summary>
        [EnumMember(Value = "StartOnDemandCleanProcessing")]
        StartOnDemandCleanProcessing = 100,

        /// <summary>
        /// StartOnDemandCleanLoadInstrument Command
        /// </summary>
        [EnumMember(Value = "StartOnDemandCleanLoadInstrument")]
        StartOnDemandCleanLoadInstrument = 101,

        /// <summary>
        /// StartOnDemandCleanLoadUpperDeck Command
        /// </summary>
        [EnumMember(Value = "StartOnDemandCleanLoadUpperDeck")]
        StartOnDemandCleanLoadUpperDeck = 102,

        /// <summary>
        /// StartAwaitOnDemandCleanLoadUpperDeck Command
        /// </summary>
        [EnumMember(Value = "StartAwaitOnDemandCleanLoadUpperDeck")]
        StartAwaitOnDemandCleanLoadUpperDeck = 103,

        /// <summary>
        /// StartOnDemandCleanLoadCleaningTray Command
        /// </summary>
        [EnumMember(Value = "StartOnDemandCleanLoadCleaningTray")]
        StartOnDemandCleanLoadCleaningTray = 104,

        /// <summary>
        /// StartAwaitOnDemandCleanTrayDoorUnlock Command
        /// </summary>
        [EnumMember(Value = "StartAwaitOnDemandCleanTrayDoorUnlock")]
        StartAwaitOnDemandCleanTrayDoorUnlock = 105,

        /// <summary>
        /// StartAwaitOnDemandCleanLoadCleaningTray Command
        /// </summary>
        [EnumMember(Value = "StartAwaitOnDemandCleanLoadCleaningTray")]
        StartAwaitOnDemandCleanLoadCleaningTray = 106,

        /// <summary>
        /// StartOnDemandCleanEmptyWaste Command
        /// </summary>
        [EnumMember(Value = "StartOnDemandCleanEmptyWaste")]
        StartOnDemandCleanEmptyWaste = 107,

        /// <summary>
        /// StartAwaitOnDemandCleanEmptyWaste Command
        /// </summary>
        [EnumMember(Value = "StartAwaitOnDemandCleanEmptyWaste")]
        StartAwaitOnDemandCleanEmptyWaste = 108,

        /// <summary>
        /// StartOnDemandCleanAutomation Command
        /// </summary>
        [EnumMember(Value = "StartOnDemandCleanAutomation")]
        StartOnDemandCleanAutomation = 109,

        /// <summary>
        /// StartAwaitOnDemandCleanAutomation Command
        /// </summary>
        [EnumMember(Value = "StartAwaitOnDemandCleanAutomation")]
        StartAwaitOnDemandCleanAutomation = 110,

        /// <summary>
        /// StartOnDemandCleanUnloadInstrument Command
        /// </summary>
        [EnumMember(Value = "StartOnDemandCleanUnloadInstrument")]
        StartOnDemandCleanUnloadInstrument = 111,

        /// <summary>
        /// StartOnDemandCleanUnloadFlowCells Command
        /// </summary>
        [EnumMember(Value = "StartOnDemandCleanUnloadFlowCells")]
        StartOnDemandCleanUnloadFlowCells = 112,

        /// <summary>
        /// StartAwaitOnDemandCleanUnloadFlowCells Command
        /// </summary>
        [EnumMember(Value = "StartAwaitOnDemandCleanUnloadFlowCells")]
        StartAwaitOnDemandCleanUnloadFlowCells = 113,

        /// <summary>
        /// StartOnDemandCleanComplete Command
        /// </summary>
        [EnumMember(Value = "StartOnDemandCleanComplete")]
        StartOnDemandCleanComplete = 114,

        /// <summary>
        /// StartGeneralUnloadInstrumentProcessing Command
        /// </summary>
        [EnumMember(Value = "StartGeneralUnloadInstrumentProcessing")]
        StartGeneralUnloadInstrumentProcessing = 115,

        /// <summary>
        /// StartGeneralUnloadFlowCells Command
        /// </summary>
        [EnumMember(Value = "StartGeneralUnloadFlowCells")]
        StartGeneralUnloadFlowCells = 116,

        /// <summary>
        /// StartAwaitGeneralUnloadFlowCells Command
        /// </summary>
        [EnumMember(Value = "StartAwaitGeneralUnloadFlowCells")]
        StartAwaitGeneralUnloadFlowCells = 117,

        /// <summary>
        /// StartGeneralUnloadInstrumentComplete Command
        /// </summary>
        [EnumMember(Value = "StartGeneralUnloadInstrumentComplete")]
        StartGeneralUnloadInstrumentComplete = 118,

        /// <summary>
        /// StartGeneralUnloadReagentTrayProcessing Command
        /// </summary>
        [EnumMember(Value = "StartGeneralUnloadReagentTrayProcessing")]
        StartGeneralUnloadReagentTrayProcessing = 119,

        /// <summary>
        /// StartGeneralUnloadReagentTray Command
        /// </summary>
        [EnumMember(Value = "StartGeneralUnloadReagentTray")]
        StartGeneralUnloadReagentTray = 120,

        /// <summary>
        /// StartAwaitGeneralUnloadReagentTrayDoorUnlock Command
        /// </summary>
        [EnumMember(Value = "StartAwaitGeneralUnloadReagentTrayDoorUnlock")]
        StartAwaitGeneralUnloadReagentTrayDoorUnlock = 121,

        /// <summary>
        /// StartAwaitGeneralUnloadReagentTray Command
        /// </summary>
        [EnumMember(Value = "StartAwaitGeneralUnloadReagentTray")]
        StartAwaitGeneralUnloadReagentTray = 122,

        /// <summary>
        /// StartGeneralUnloadReagentTrayComplete Command
        /// </summary>
        [EnumMember(Value = "StartGeneralUnloadReagentTrayComplete")]
        StartGeneralUnloadReagentTrayComplete = 123,
        [EnumMember(Value = "CleanRetry")]
        CleanRetry = 124,
    }
}
