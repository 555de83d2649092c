using System.Runtime.Serialization;

namespace TalviTo.SMI.Tools.Common.ServiceClients.AppTrigger.Version11
{
    /// <summary>
    /// Events that can be passed to the dispatcher.
    /// </summary>
    public enum AppTrigger
    {
        /// <summary>
        /// StartMachine
        /// </summary>
        [EnumMember(Value = "StartMachine")]
        StartMachine = 0,

        /// <summary>
        /// StartCompleted
        /// </summary>
        [EnumMember(Value = "StartCompleted")]
        StartCompleted = 1,

        /// <summary>
        /// Fault
        /// </summary>
        [EnumMember(Value = "Fault")]
        Fault = 2,

        /// <summary>
        /// EnterIdle
        /// </summary>
        [EnumMember(Value = "EnterIdle")]
        EnterIdle = 3,

        /// <summary>
        /// StartRunSetup
        /// </summary>
        [EnumMember(Value = "StartRunSetup")]
        StartRunSetup = 4,

        /// <summary>
        /// ShowRunLanding
        /// </summary>
        [EnumMember(Value = "ShowRunLanding")]
        ShowRunLanding = 5,

        /// <summary>
        /// ShowRunLandingWithCreate
        /// </summary>
        [EnumMember(Value = "ShowRunLandingWithCreate")]
        ShowRunLandingWithCreate = 6,

        /// <summary>
        /// ShowRunLandingWithSearch
        /// </summary>
        [EnumMember(Value = "ShowRunLandingWithSearch")]
        ShowRunLandingWithSearch = 7,

        /// <summary>
        /// ShowFlowcellCreate
        /// </summary>
        [EnumMember(Value = "ShowFlowcellCreate")]
        ShowFlowcellCreate = 8,

        /// <summary>
        /// ShowFlowcellSearch
        /// </summary>
        [EnumMember(Value = "ShowFlowcellSearch")]
        ShowFlowcellSearch = 9,

        /// <summary>
        /// BeginRunProcessing
        /// </summary>
        [EnumMember(Value = "BeginRunProcessing")]
        BeginRunProcessing = 10,

        /// <summary>
        /// StartLoadInstrument
        /// </summary>
        [EnumMember(Value = "StartLoadInstrument")]
        StartLoadInstrument = 11,

        /// <summary>
        /// StartEmptyWaste
        /// </summary>
        [EnumMember(Value = "StartEmptyWaste")]
        StartEmptyWaste = 12,

        /// <summary>
        /// StartOpenWasteDoor
        /// </summary>
        [EnumMember(Value = "StartOpenWasteDoor")]
        StartOpenWasteDoor = 13,

        /// <summary>
        /// StartRemoveWasteBottle
        /// </summary>
        [EnumMember(Value = "StartRemoveWasteBottle")]
        StartRemoveWasteBottle = 14,

        /// <summary>
        /// StartLoadWasteBottle
        /// </summary>
        [EnumMember(Value = "StartLoadWasteBottle")]
        StartLoadWasteBottle = 15,

        /// <summary>
        /// StartCheckWasteConnection
        /// </summary>
        [EnumMember(Value = "StartCheckWasteConnection")]
        StartCheckWasteConnection = 16,

        /// <summary>
        /// StartCloseWasteDoor
        /// </summary>
        [EnumMember(Value = "StartCloseWasteDoor")]
        StartCloseWasteDoor = 17,

        /// <summary>
        /// StartUserReconnectOpen
        /// </summary>
        [EnumMember(Value = "StartUserReconnectOpen")]
        StartUserReconnectOpen = 18,

        /// <summary>
        /// StartUserReconnectClose
        /// </summary>
        [EnumMember(Value = "StartUserReconnectClose")]
        StartUserReconnectClose = 19,

        /// <summary>
        /// StartLoadFlowCells
        /// </summary>
        [EnumMember(Value = "StartLoadFlowCells")]
        StartLoadFlowCells = 20,

        /// <summary>
        /// StartUpperDoorOpenLoad
        /// </summary>
        [EnumMember(Value = "StartUpperDoorOpenLoad")]
        StartUpperDoorOpenLoad = 21,

        /// <summary>
        /// StartNestClampOpenLoad
        /// </summary>
        [EnumMember(Value = "StartNestClampOpenLoad")]
        StartNestClampOpenLoad = 22,

        /// <summary>
        /// StartFlowCellBarcodeScan
        /// </summary>
        [EnumMember(Value = "StartFlowCellBarcodeScan")]
        StartFlowCellBarcodeScan = 23,

        /// <summary>
        /// StartValidateKnownBarcode
        /// </summary>
        [EnumMember(Value = "StartValidateKnownBarcode")]
        StartValidateKnownBarcode = 24,

        /// <summary>
        /// StartUnknownBarcode
        /// </summary>
        [EnumMember(Value = "StartUnknownBarcode")]
        StartUnknownBarcode = 25,

        /// <summary>
        /// StartFlowCellInsert
        /// </summary>
        [EnumMember(Value = "StartFlowCellInsert")]
        StartFlowCellInsert = 26,

        /// <summary>
        /// StartNestClampCloseLoad
        /// </summary>
        [EnumMember(Value = "StartNestClampCloseLoad")]
        StartNestClampCloseLoad = 27,

        /// <summary>
        /// StartReplaceBulkReagents
        /// </summary>
        [EnumMember(Value = "StartReplaceBulkReagents")]
        StartReplaceBulkReagents = 28,

        /// <summary>
        /// StartRemoveBottles
        /// </summary>
        [EnumMember(Value = "StartRemoveBottles")]
        StartRemoveBottles = 29,

        /// <summary>
        /// StartLoadBottles
        /// </summary>
        [EnumMember(Value = "StartLoadBottles")]
        StartLoadBottles = 30,


        /// <summary>
        /// StartCloseUpperDoor
        /// </summary>
        [EnumMember(Value = "StartCloseUpperDoor")]
        StartCloseUpperDoor = 31,

        /// <summary>
        /// StartConfirmRun
        /// </summary>
        [EnumMember(Value = "StartConfirmRun")]
        StartConfirmRun = 32,

        /// <summary>
        /// StartAwaitConfirmRun
        /// </summary>
        [EnumMember(Value = "StartAwaitConfirmRun")]
        StartAwaitConfirmRun = 33,

        /// <summary>
        /// StartDeckValidation
        /// </summary>
        [EnumMember(Value = "StartDeckValidation")]
        StartDeckValidation = 34,

        /// <summary>
        /// StartAwaitDeckValidation
        /// </summary>
        [EnumMember(Value = "StartAwaitDeckValidation")]
        StartAwaitDeckValidation = 35,

        /// <summary>
        /// StartReplaceReagentTray
        /// </summary>
        [EnumMember(Value = "StartReplaceReagentTray")]
        StartReplaceReagentTray = 36,

        /// <summary>
        /// StartTrayDoorOpen
        /// </summary>
        [EnumMember(Value = "StartTrayDoorOpen")]
        StartTrayDoorOpen = 37,

        /// <summary>
        /// StartTrayRemove
        /// </summary>
        [EnumMember(Value = "StartTrayRemove")]
        StartTrayRemove = 38,

        /// <summary>
        /// StartTrayPresent
        /// </summary>
        [EnumMember(Value = "StartTrayPresent")]
        StartTrayPresent = 39,

        /// <summary>
        /// StartValidateTrayType
        /// </summary>
        [EnumMember(Value = "StartValidateTrayType")]
        StartValidateTrayType = 40,

        /// <summary>
        /// StartTrayRemoveInvalid
        /// </summary>
        [EnumMember(Value = "StartTrayRemoveInvalid")]
        StartTrayRemoveInvalid = 41,

        /// <summary>
        /// StartTrayRemoveUsed
        /// </summary>
        [EnumMember(Value = "StartTrayRemoveUsed")]
        StartTrayRemoveUsed = 42,

        /// <summary>
        /// StartTrayRemoveNotInserted
        /// </summary>
        [EnumMember(Value = "StartTrayRemoveNotInserted")]
        StartTrayRemoveNotInserted = 43,

        /// <summary>
        /// StartTrayRemoveIncompatible
        /// </summary>
        [EnumMember(Value = "StartTrayRemoveIncompatible")]
        StartTrayRemoveIncompatible = 44,

        /// <summary>
        /// StartTrayConfirmInefficient
        /// </summary>
        [EnumMember(Value = "StartTrayConfirmInefficient")]
        StartTrayConfirmInefficient = 45,

        /// <summary>
        /// StartTrayDoorClose
        /// </summary>
        [EnumMember(Value = "StartTrayDoorClose")]
        StartTrayDoorClose = 46,

        /// <summary>
        /// StartTrayCheck
        /// </summary>
        [EnumMember(Value = "StartTrayCheck")]
        StartTrayCheck = 47,

        /// <summary>
        /// StartAwaitTrayCheck
        /// </summary>
        [EnumMember(Value = "StartAwaitTrayCheck")]
        StartAwaitTrayCheck = 48,

        /// <summary>
        /// StartTissueFindScanSetupAcquire
        /// </summary>
        [EnumMember(Value = "StartTissueFindScanSetupAcquire")]
        StartTissueFindScanSetupAcquire = 49,

        /// <summary>
        /// StartAwaitTissueFindScanSetupAcquire
        /// </summary>
        [EnumMember(Value = "StartAwaitTissueFindScanSetupAcquire")]
        StartAwaitTissueFindScanSetupAcquire = 50,

        /// <summary>
        /// StartScanAreaSelection
        /// </summary>
        [EnumMember(Value = "StartScanAreaSelection")]
        StartScanAreaSelection = 51,

        /// <summary>
        /// StartAwaitScanAreaSelection
        /// </summary>
        [EnumMember(Value = "StartAwaitScanAreaSelection")]
        StartAwaitScanAreaSelection = 52,

        /// <summary>
        /// StartPreviewScan
        /// </summary>
        [EnumMember(Value = "StartPreviewScan")]
        StartPreviewScan = 53,

        /// <summary>
        /// StartAwaitPreviewScan
        /// </summary>
        [EnumMember(Value = "StartAwaitPreviewScan")]
        StartAwaitPreviewScan = 54,

        /// <summary>
        /// StartFovSelection
        /// </summary>
        [EnumMember(Value = "StartFovSelection")]
        StartFovSelection = 55,

        /// <summary>
        /// StartAwaitFovSelection
        /// </summary>
        [EnumMember(Value = "StartAwaitFovSelection")]
        StartAwaitFovSelection = 56,

        /// <summary>
        /// StartCycling
        /// </summary>
        [EnumMember(Value = "StartCycling")]
        StartCycling = 57,

        /// <summary>
        /// StartAwaitCycling
        /// </summary>
        [EnumMember(Value = "StartAwaitCycling")]
        StartAwaitCycling = 58,

        /// <summary>
        /// StartCleanSetup
        /// </summary>
        [EnumMember(Value = "StartCleanSetup")]
        StartCleanSetup = 59,

        /// <summary>
        /// StartTrayDoorOpenClean
        /// </summary>
        [EnumMember(Value = "StartTrayDoorOpenClean")]
        StartTrayDoorOpenClean = 60,

        /// <summary>
        /// StartTrayRemoveClean
        /// </summary>
        [EnumMember(Value = "StartTrayRemoveClean")]
        StartTrayRemoveClean = 61,

        /// <summary>
        /// StartTrayRemoveInvalidClean
        /// </summary>
        [EnumMember(Value = "StartTrayRemoveInvalidClean")]
        StartTrayRemoveInvalidClean = 62,

        /// <summary>
        /// StartTrayRemoveNotInsertedClean
        /// </summary>
        [EnumMember(Value = "StartTrayRemoveNotInsertedClean")]
        StartTrayRemoveNotInsertedClean = 63,

        /// <summary>
        /// StartTrayPresentClean
        /// </summary>
        [EnumMember(Value = "StartTrayPresentClean")]
        StartTrayPresentClean = 64,

        /// <summary>
        /// StartValidateTrayTypeClean
        /// </summary>
        [EnumMember(Value = "StartValidateTrayTypeClean")]
        StartValidateTrayTypeClean = 65,

        /// <summary>
        /// StartTrayDoorCloseClean
        /// </summary>
        [EnumMember(Value = "StartTrayDoorCloseClean")]
        StartTrayDoorCloseClean = 66,

        /// <summary>
        /// StartCleaning
        /// </summary>
        [EnumMember(Value = "StartCleaning")]
        StartCleaning = 67,

        /// <summary>
        /// StartAwaitCleaning
        /// </summary>
        [EnumMember(Value = "StartAwaitCleaning")]
        StartAwaitCleaning = 68,

        /// <summary>
        /// StartUnloadEmptyWaste
        /// </summary>
        [EnumMember(Value = "StartUnloadEmptyWaste")]
        StartUnloadEmptyWaste = 69,

        /// <summary>
        /// StartOpenWasteDoorUnload
        /// </summary>
        [EnumMember(Value = "StartOpenWasteDoorUnload")]
        StartOpenWasteDoorUnload = 70,

        /// <summary>
        /// StartRemoveWasteBottleUnload
        /// </summary>
        [EnumMember(Value = "StartRemoveWasteBottleUnload")]
        StartRemoveWasteBottleUnload = 71,

        /// <summary>
        /// StartLoadWasteBottleUnload
        /// </summary>
        [EnumMember(Value = "StartLoadWasteBottleUnload")]
        StartLoadWasteBottleUnload = 72,

        /// <summary>
        /// StartCheckWasteConnectionUnload
        /// </summary>
        [EnumMember(Value = "StartCheckWasteConnectionUnload")]
        StartCheckWasteConnectionUnload = 73,

        /// <summary>
        /// StartCloseWasteDoorUnload
        /// </summary>
        [EnumMember(Value = "StartCloseWasteDoorUnload")]
        StartCloseWasteDoorUnload = 74,

        /// <summary>
        /// StartUserReconnectOpenUnload
        /// </summary>
        [EnumMember(Value = "StartUserReconnectOpenUnload")]
        StartUserReconnectOpenUnload = 75,

        /// <summary>
        /// StartUserReconnectCloseUnload
        /// </summary>
        [EnumMember(Value = "StartUserReconnectCloseUnload")]
        StartUserReconnectCloseUnload = 76,

        /// <summary>
        /// StartUnloadFlowCells
        /// </summary>
        [EnumMember(Value = "StartUnloadFlowCells")]
        StartUnloadFlowCells = 77,

        /// <summary>
        /// StartUpperDoorOpenUnload
        /// </summary>
        [EnumMember(Value = "StartUpperDoorOpenUnload")]
        StartUpperDoorOpenUnload = 78,

        /// <summary>
        /// StartNestClampOpenUnload
        /// </summary>
        [EnumMember(Value = "StartNestClampOpenUnload")]
        StartNestClampOpenUnload = 79,

        /// <summary>
        /// StartFlowCellRemoveUnload
        /// </summary>
        [EnumMember(Value = "StartFlowCellRemoveUnload")]
        StartFlowCellRemoveUnload = 80,

        /// <summary>
        /// StartNestClampCloseUnload
        /// </summary>
        [EnumMember(Value = "StartNestClampCloseUnload")]
        StartNestClampCloseUnload = 81,

        /// <summary>
        /// StartUpperDoorCloseUnload
        /// </summary>
        [EnumMember(Value = "StartUpperDoorCloseUnload")]
        StartUpperDoorCloseUnload = 82,

        /// <summary>
        /// StartRunComplete
        /// </summary>
        [EnumMember(Value = "StartRunComplete")]
        StartRunComplete = 83,

        /// <summary>
        /// UnrecoverableError
        /// </summary>
        [EnumMember(Value = "UnrecoverableError")]
        UnrecoverableError = 84,

        /// <summary>
        /// ErrorEvent
        /// </summary>
        [EnumMember(Value = "ErrorEvent")]
        ErrorEvent = 85,

        /// <summary>
        /// AbortRun
        /// </summary>
        [EnumMember(Value = "AbortRun")]
        AbortRun = 86,

        /// <summary>
        /// RecoverError
        /// </summary>
        [EnumMember(Value = "RecoverError")]
        RecoverError = 87,

        /// <summary>
        /// RecoverErrorHdsRestart
        /// </summary>
        [EnumMember(Value = "RecoverErrorHdsRestart")]
        RecoverErrorHdsRestart = 88,

        /// <summary>
        /// ResumeCycling
        /// </summary>
        [EnumMember(Value = "ResumeCycling")]
        ResumeCycling = 89,

        /// <summary>
        /// StopMachine
        /// </summary>
        [EnumMember(Value = "StopMachine")]
        StopMachine = 90,

        /// <summary>
        /// StopCompleted
        /// </summary>
        [EnumMember(Value = "StopCompleted")]
        StopCompleted = 91,
    }
}
