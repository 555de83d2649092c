
namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService
{
    using System = global::System;
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum AppTrigger
    {
        [System.Runtime.Serialization.EnumMember(Value = @"StartMachine")]
        StartMachine = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"StartCompleted")]
        StartCompleted = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"Fault")]
        Fault = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"EnterIdle")]
        EnterIdle = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"StartRunSetup")]
        StartRunSetup = 4,

        [System.Runtime.Serialization.EnumMember(Value = @"ShowRunLanding")]
        ShowRunLanding = 5,

        [System.Runtime.Serialization.EnumMember(Value = @"ShowRunLandingWithCreate")]
        ShowRunLandingWithCreate = 6,

        [System.Runtime.Serialization.EnumMember(Value = @"ShowRunLandingWithSearch")]
        ShowRunLandingWithSearch = 7,

        [System.Runtime.Serialization.EnumMember(Value = @"ShowFlowcellCreate")]
        ShowFlowcellCreate = 8,

        [System.Runtime.Serialization.EnumMember(Value = @"ShowFlowcellSearch")]
        ShowFlowcellSearch = 9,

        [System.Runtime.Serialization.EnumMember(Value = @"BeginRunProcessing")]
        BeginRunProcessing = 10,

        [System.Runtime.Serialization.EnumMember(Value = @"StartLoadInstrument")]
        StartLoadInstrument = 11,

        [System.Runtime.Serialization.EnumMember(Value = @"StartEmptyWaste")]
        StartEmptyWaste = 12,

        [System.Runtime.Serialization.EnumMember(Value = @"StartOpenWasteDoor")]
        StartOpenWasteDoor = 13,

        [System.Runtime.Serialization.EnumMember(Value = @"StartRemoveWasteBottle")]
        StartRemoveWasteBottle = 14,

        [System.Runtime.Serialization.EnumMember(Value = @"StartLoadWasteBottle")]
        StartLoadWasteBottle = 15,

        [System.Runtime.Serialization.EnumMember(Value = @"StartCheckWasteConnection")]
        StartCheckWasteConnection = 16,

        [System.Runtime.Serialization.EnumMember(Value = @"StartCloseWasteDoor")]
        StartCloseWasteDoor = 17,

        [System.Runtime.Serialization.EnumMember(Value = @"StartUserReconnectOpen")]
        StartUserReconnectOpen = 18,

        [System.Runtime.Serialization.EnumMember(Value = @"StartUserReconnectClose")]
        StartUserReconnectClose = 19,

        [System.Runtime.Serialization.EnumMember(Value = @"StartLoadFlowCells")]
        StartLoadFlowCells = 20,

        [System.Runtime.Serialization.EnumMember(Value = @"StartUpperDoorOpenLoad")]
        StartUpperDoorOpenLoad = 21,

        [System.Runtime.Serialization.EnumMember(Value = @"StartNestClampOpenLoad")]
        StartNestClampOpenLoad = 22,

        [System.Runtime.Serialization.EnumMember(Value = @"StartFlowCellBarcodeScan")]
        StartFlowCellBarcodeScan = 23,

        [System.Runtime.Serialization.EnumMember(Value = @"StartValidateKnownBarcode")]
        StartValidateKnownBarcode = 24,

        [System.Runtime.Serialization.EnumMember(Value = @"StartUnknownBarcode")]
        StartUnknownBarcode = 25,

        [System.Runtime.Serialization.EnumMember(Value = @"StartFlowCellInsert")]
        StartFlowCellInsert = 26,

        [System.Runtime.Serialization.EnumMember(Value = @"StartNestClampCloseLoad")]
        StartNestClampCloseLoad = 27,

        [System.Runtime.Serialization.EnumMember(Value = @"StartReplaceBulkReagents")]
        StartReplaceBulkReagents = 28,

        [System.Runtime.Serialization.EnumMember(Value = @"StartRemoveBottles")]
        StartRemoveBottles = 29,

        [System.Runtime.Serialization.EnumMember(Value = @"StartLoadBottles")]
        StartLoadBottles = 30,

        [System.Runtime.Serialization.EnumMember(Value = @"StartBottleRemoveInvalid")]
        StartBottleRemoveInvalid = 31,

        [System.Runtime.Serialization.EnumMember(Value = @"StartBottleRemoveIncompatible")]
        StartBottleRemoveIncompatible = 32,

        [System.Runtime.Serialization.EnumMember(Value = @"StartBottleRemoveUsed")]
        StartBottleRemoveUsed = 33,

        [System.Runtime.Serialization.EnumMember(Value = @"StartCloseUpperDoor")]
        StartCloseUpperDoor = 34,

        [System.Runtime.Serialization.EnumMember(Value = @"StartConfirmRun")]
        StartConfirmRun = 35,

        [System.Runtime.Serialization.EnumMember(Value = @"StartAwaitConfirmRun")]
        StartAwaitConfirmRun = 36,

        [System.Runtime.Serialization.EnumMember(Value = @"StartDeckValidation")]
        StartDeckValidation = 37,

        [System.Runtime.Serialization.EnumMember(Value = @"StartAwaitDeckValidation")]
        StartAwaitDeckValidation = 38,

        [System.Runtime.Serialization.EnumMember(Value = @"StartReplaceReagentTray")]
        StartReplaceReagentTray = 39,

        [System.Runtime.Serialization.EnumMember(Value = @"StartTrayDoorUnlock")]
        StartTrayDoorUnlock = 40,

        [System.Runtime.Serialization.EnumMember(Value = @"StartTrayDoorOpen")]
        StartTrayDoorOpen = 41,

        [System.Runtime.Serialization.EnumMember(Value = @"StartTrayRemove")]
        StartTrayRemove = 42,

        [System.Runtime.Serialization.EnumMember(Value = @"StartTrayPresent")]
        StartTrayPresent = 43,

        [System.Runtime.Serialization.EnumMember(Value = @"StartValidateTrayType")]
        StartValidateTrayType = 44,

        [System.Runtime.Serialization.EnumMember(Value = @"StartTrayRemoveInvalid")]
        StartTrayRemoveInvalid = 45,

        [System.Runtime.Serialization.EnumMember(Value = @"StartTrayRemoveUsed")]
        StartTrayRemoveUsed = 46,

        [System.Runtime.Serialization.EnumMember(Value = @"StartTrayRemoveNotInserted")]
        StartTrayRemoveNotInserted = 47,

        [System.Runtime.Serialization.EnumMember(Value = @"StartTrayRemoveIncompatible")]
        StartTrayRemoveIncompatible = 48,

        [System.Runtime.Serialization.EnumMember(Value = @"StartTrayConfirmInefficient")]
        StartTrayConfirmInefficient = 49,

        [System.Runtime.Serialization.EnumMember(Value = @"StartTrayDoorClose")]
        StartTrayDoorClose = 50,

        [System.Runtime.Serialization.EnumMember(Value = @"StartTissueFindScanSetupAcquire")]
        StartTissueFindScanSetupAcquire = 51,

        [System.Runtime.Serialization.EnumMember(Value = @"StartAwaitTissueFindScanSetupAcquire")]
        StartAwaitTissueFindScanSetupAcquire = 52,

        [System.Runtime.Serialization.EnumMember(Value = @"StartScanAreaSelection")]
        StartScanAreaSelection = 53,

        [System.Runtime.Serialization.EnumMember(Value = @"StartAwaitScanAreaSelection")]
        StartAwaitScanAreaSelection = 54,

        [System.Runtime.Serialization.EnumMember(Value = @"StartPreviewScan")]
        StartPreviewScan = 55,

        [System.Runtime.Serialization.EnumMember(Value = @"StartAwaitPreviewScan")]
        StartAwaitPreviewScan = 56,

        [System.Runtime.Serialization.EnumMember(Value = @"StartFovSelection")]
        StartFovSelection = 57,

        [System.Runtime.Serialization.EnumMember(Value = @"StartAwaitFovSelection")]
        StartAwaitFovSelection = 58,

        [System.Runtime.Serialization.EnumMember(Value = @"StartCycling")]
        StartCycling = 59,

        [System.Runtime.Serialization.EnumMember(Value = @"StartAwaitCycling")]
        StartAwaitCycling = 60,

        [System.Runtime.Serialization.EnumMember(Value = @"StartCleanSetup")]
        StartCleanSetup = 61,

        [System.Runtime.Serialization.EnumMember(Value = @"StartTrayDoorUnlockClean")]
        StartTrayDoorUnlockClean = 62,

        [System.Runtime.Serialization.EnumMember(Value = @"StartTrayDoorOpenClean")]
        StartTrayDoorOpenClean = 63,

        [System.Runtime.Serialization.EnumMember(Value = @"StartTrayRemoveClean")]
        StartTrayRemoveClean = 64,

        [System.Runtime.Serialization.EnumMember(Value = @"StartTrayRemoveInvalidClean")]
        StartTrayRemoveInvalidClean = 65,

        [System.Runtime.Serialization.EnumMember(Value = @"StartTrayRemoveNotInsertedClean")]
        StartTrayRemoveNotInsertedClean = 66,

        [System.Runtime.Serialization.EnumMember(Value = @"StartTrayPresentClean")]
        StartTrayPresentClean = 67,

        [System.Runtime.Serialization.EnumMember(Value = @"StartValidateTrayTypeClean")]
        StartValidateTrayTypeClean = 68,

        [System.Runtime.Serialization.EnumMember(Value = @"StartTrayDoorCloseClean")]
        StartTrayDoorCloseClean = 69,

        [System.Runtime.Serialization.EnumMember(Value = @"StartCleaning")]
        StartCleaning = 70,

        [System.Runtime.Serialization.EnumMember(Value = @"StartAwaitCleaning")]
        StartAwaitCleaning = 71,

        [System.Runtime.Serialization.EnumMember(Value = @"StartUnloadEmptyWaste")]
        StartUnloadEmptyWaste = 72,

        [System.Runtime.Serialization.EnumMember(Value = @"StartOpenWasteDoorUnload")]
        StartOpenWasteDoorUnload = 73,

        [System.Runtime.Serialization.EnumMember(Value = @"StartRemoveWasteBottleUnload")]
        StartRemoveWasteBottleUnload = 74,

        [System.Runtime.Serialization.EnumMember(Value = @"StartLoadWasteBottleUnload")]
        StartLoadWasteBottleUnload = 75,

        [System.Runtime.Serialization.EnumMember(Value = @"StartCheckWasteConnectionUnload")]
        StartCheckWasteConnectionUnload = 76,

        [System.Runtime.Serialization.EnumMember(Value = @"StartCloseWasteDoorUnload")]
        StartCloseWasteDoorUnload = 77,

        [System.Runtime.Serialization.EnumMember(Value = @"StartUserReconnectOpenUnload")]
        StartUserReconnectOpenUnload = 78,

        [System.Runtime.Serialization.EnumMember(Value = @"StartUserReconnectCloseUnload")]
        StartUserReconnectCloseUnload = 79,

        [System.Runtime.Serialization.EnumMember(Value = @"StartUnloadFlowCells")]
        StartUnloadFlowCells = 80,

        [System.Runtime.Serialization.EnumMember(Value = @"StartUpperDoorOpenUnload")]
        StartUpperDoorOpenUnload = 81,

        [System.Runtime.Serialization.EnumMember(Value = @"StartNestClampOpenUnload")]
        StartNestClampOpenUnload = 82,

        [System.Runtime.Serialization.EnumMember(Value = @"StartFlowCellRemoveUnload")]
        StartFlowCellRemoveUnload = 83,

        [System.Runtime.Serialization.EnumMember(Value = @"StartNestClampCloseUnload")]
        StartNestClampCloseUnload = 84,

        [System.Runtime.Serialization.EnumMember(Value = @"StartUpperDoorCloseUnload")]
        StartUpperDoorCloseUnload = 85,

        [System.Runtime.Serialization.EnumMember(Value = @"StartRunComplete")]
        StartRunComplete = 86,

        [System.Runtime.Serialization.EnumMember(Value = @"UnrecoverableError")]
        UnrecoverableError = 87,

        [System.Runtime.Serialization.EnumMember(Value = @"ErrorEvent")]
        ErrorEvent = 88,

        [System.Runtime.Serialization.EnumMember(Value = @"AbortRun")]
        AbortRun = 89,

        [System.Runtime.Serialization.EnumMember(Value = @"RecoverError")]
        RecoverError = 90,

        [System.Runtime.Serialization.EnumMember(Value = @"StartRecoveringErrorDeckUserIntervention")]
        StartRecoveringErrorDeckUserIntervention = 91,

        [System.Runtime.Serialization.EnumMember(Value = @"StartAwaitRecoveringErrorDeckUserIntervention")]
        StartAwaitRecoveringErrorDeckUserIntervention = 92,

        [System.Runtime.Serialization.EnumMember(Value = @"StartRecoveringErrorTrayUserIntervention")]
        StartRecoveringErrorTrayUserIntervention = 93,

        [System.Runtime.Serialization.EnumMember(Value = @"StartAwaitRecoveringErrorTrayUserIntervention")]
        StartAwaitRecoveringErrorTrayUserIntervention = 94,

        [System.Runtime.Serialization.EnumMember(Value = @"StartRecoveringErrorWasteUserIntervention")]
        StartRecoveringErrorWasteUserIntervention = 95,

        [System.Runtime.Serialization.EnumMember(Value = @"StartAwaitRecoveringErrorWasteUserIntervention")]
        StartAwaitRecoveringErrorWasteUserIntervention = 96,

        [System.Runtime.Serialization.EnumMember(Value = @"StartRecoveringErrorDispatchResume")]
        StartRecoveringErrorDispatchResume = 97,

        [System.Runtime.Serialization.EnumMember(Value = @"RecoverErrorHdsRestart")]
        RecoverErrorHdsRestart = 98,

        [System.Runtime.Serialization.EnumMember(Value = @"ResumeCycling")]
        ResumeCycling = 99,

        [System.Runtime.Serialization.EnumMember(Value = @"StopMachine")]
        StopMachine = 100,

        [System.Runtime.Serialization.EnumMember(Value = @"StopCompleted")]
        StopCompleted = 101,

        [System.Runtime.Serialization.EnumMember(Value = @"StartOnDemandCleanProcessing")]
        StartOnDemandCleanProcessing = 102,

        [System.Runtime.Serialization.EnumMember(Value = @"StartOnDemandCleanLoadInstrument")]
        StartOnDemandCleanLoadInstrument = 103,

        [System.Runtime.Serialization.EnumMember(Value = @"StartOnDemandCleanLoadUpperDeck")]
        StartOnDemandCleanLoadUpperDeck = 104,

        [System.Runtime.Serialization.EnumMember(Value = @"StartAwaitOnDemandCleanLoadUpperDeck")]
        StartAwaitOnDemandCleanLoadUpperDeck = 105,

        [System.Runtime.Serialization.EnumMember(Value = @"StartOnDemandCleanLoadCleaningTray")]
        StartOnDemandCleanLoadCleaningTray = 106,

        [System.Runtime.Serialization.EnumMember(Value = @"StartAwaitOnDemandCleanTrayDoorUnlock")]
        StartAwaitOnDemandCleanTrayDoorUnlock = 107,

        [System.Runtime.Serialization.EnumMember(Value = @"StartAwaitOnDemandCleanLoadCleaningTray")]
        StartAwaitOnDemandCleanLoadCleaningTray = 108,

        [System.Runtime.Serialization.EnumMember(Value = @"StartOnDemandCleanEmptyWaste")]
        StartOnDemandCleanEmptyWaste = 109,

        [System.Runtime.Serialization.EnumMember(Value = @"StartAwaitOnDemandCleanEmptyWaste")]
        StartAwaitOnDemandCleanEmptyWaste = 110,

        [System.Runtime.Serialization.EnumMember(Value = @"StartOnDemandCleanAutomation")]
        StartOnDemandCleanAutomation = 111,

        [System.Runtime.Serialization.EnumMember(Value = @"StartAwaitOnDemandCleanAutomation")]
        StartAwaitOnDemandCleanAutomation = 112,

        [System.Runtime.Serialization.EnumMember(Value = @"StartOnDemandCleanUnloadInstrument")]
        StartOnDemandCleanUnloadInstrument = 113,

        [System.Runtime.Serialization.EnumMember(Value = @"StartOnDemandCleanUnloadFlowCells")]
        StartOnDemandCleanUnloadFlowCells = 114,

        [System.Runtime.Serialization.EnumMember(Value = @"StartAwaitOnDemandCleanUnloadFlowCells")]
        StartAwaitOnDemandCleanUnloadFlowCells = 115,

        [System.Runtime.Serialization.EnumMember(Value = @"StartOnDemandCleanComplete")]
        StartOnDemandCleanComplete = 116,

        [System.Runtime.Serialization.EnumMember(Value = @"StartGeneralUnloadInstrumentProcessing")]
        StartGeneralUnloadInstrumentProcessing = 117,

        [System.Runtime.Serialization.EnumMember(Value = @"StartGeneralUnloadFlowCells")]
        StartGeneralUnloadFlowCells = 118,

        [System.Runtime.Serialization.EnumMember(Value = @"StartAwaitGeneralUnloadFlowCells")]
        StartAwaitGeneralUnloadFlowCells = 119,

        [System.Runtime.Serialization.EnumMember(Value = @"StartGeneralUnloadInstrumentComplete")]
        StartGeneralUnloadInstrumentComplete = 120,

        [System.Runtime.Serialization.EnumMember(Value = @"StartGeneralUnloadReagentTrayProcessing")]
        StartGeneralUnloadReagentTrayProcessing = 121,

        [System.Runtime.Serialization.EnumMember(Value = @"StartGeneralUnloadReagentTray")]
        StartGeneralUnloadReagentTray = 122,

        [System.Runtime.Serialization.EnumMember(Value = @"StartAwaitGeneralUnloadReagentTrayDoorUnlock")]
        StartAwaitGeneralUnloadReagentTrayDoorUnlock = 123,

        [System.Runtime.Serialization.EnumMember(Value = @"StartAwaitGeneralUnloadReagentTray")]
        StartAwaitGeneralUnloadReagentTray = 124,

        [System.Runtime.Serialization.EnumMember(Value = @"StartGeneralUnloadReagentTrayComplete")]
        StartGeneralUnloadReagentTrayComplete = 125

    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum AutomationFaultedReason
    {
        [System.Runtime.Serialization.EnumMember(Value = @"Undefined")]
        Undefined = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"DashInitFailed")]
        DashInitFailed = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"MainDoorOpenAtInit")]
        MainDoorOpenAtInit = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"ClampOpenAtInit")]
        ClampOpenAtInit = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"DataDriveFull")]
        DataDriveFull = 4,

        [System.Runtime.Serialization.EnumMember(Value = @"MotionSelfTestFailed")]
        MotionSelfTestFailed = 5,

        [System.Runtime.Serialization.EnumMember(Value = @"ImagingSelfTestFailed")]
        ImagingSelfTestFailed = 6,

        [System.Runtime.Serialization.EnumMember(Value = @"FluidicsSelfTestFailed")]
        FluidicsSelfTestFailed = 7,

        [System.Runtime.Serialization.EnumMember(Value = @"FluidicClog")]
        FluidicClog = 8,

        [System.Runtime.Serialization.EnumMember(Value = @"SingleUpsetEvent")]
        SingleUpsetEvent = 9

    }


    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    [System.Flags]
    public enum CallingConventions
    {
        [System.Runtime.Serialization.EnumMember(Value = @"Standard")]
        Standard = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"VarArgs")]
        VarArgs = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"Any")]
        Any = 4,

        [System.Runtime.Serialization.EnumMember(Value = @"HasThis")]
        HasThis = 8,

        [System.Runtime.Serialization.EnumMember(Value = @"ExplicitThis")]
        ExplicitThis = 16

    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum DeckUserIntervention
    {
        [System.Runtime.Serialization.EnumMember(Value = @"Undefined")]
        Undefined = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"CloseMainDoor")]
        CloseMainDoor = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"CloseClamp")]
        CloseClamp = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"ConnectBottle1")]
        ConnectBottle1 = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"ConnectBottle2")]
        ConnectBottle2 = 4,

        [System.Runtime.Serialization.EnumMember(Value = @"ConnectBottle3")]
        ConnectBottle3 = 5,

        [System.Runtime.Serialization.EnumMember(Value = @"ConnectBottle4")]
        ConnectBottle4 = 6

    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum DeckValidationEventType
    {
        [System.Runtime.Serialization.EnumMember(Value = @"Bottle1Connected")]
        Bottle1Connected = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"Bottle2Connected")]
        Bottle2Connected = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"Bottle3Connected")]
        Bottle3Connected = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"Bottle4Connected")]
        Bottle4Connected = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"FlowcellStateValid")]
        FlowcellStateValid = 4

    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum FileTypeEnums
    {
        [System.Runtime.Serialization.EnumMember(Value = @"MorphologyImage3DStack")]
        MorphologyImage3DStack = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"MorphologyImage2DProjected")]
        MorphologyImage2DProjected = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"PreviewScan")]
        PreviewScan = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"PreviewScanPyramid")]
        PreviewScanPyramid = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"CompartmentLabelsImage")]
        CompartmentLabelsImage = 4,

        [System.Runtime.Serialization.EnumMember(Value = @"CellOverlayImage")]
        CellOverlayImage = 5,

        [System.Runtime.Serialization.EnumMember(Value = @"CellLabelsImage")]
        CellLabelsImage = 6,

        [System.Runtime.Serialization.EnumMember(Value = @"CellCompositeImage")]
        CellCompositeImage = 7,

        [System.Runtime.Serialization.EnumMember(Value = @"CellStats")]
        CellStats = 8,

        [System.Runtime.Serialization.EnumMember(Value = @"SpotFile")]
        SpotFile = 9,

        [System.Runtime.Serialization.EnumMember(Value = @"EncoderImage")]
        EncoderImage = 10,

        [System.Runtime.Serialization.EnumMember(Value = @"EncoderMask")]
        EncoderMask = 11,

        [System.Runtime.Serialization.EnumMember(Value = @"FOVPositions")]
        FOVPositions = 12,

        [System.Runtime.Serialization.EnumMember(Value = @"TissueScan")]
        TissueScan = 13,

        [System.Runtime.Serialization.EnumMember(Value = @"TissueScanPyramid")]
        TissueScanPyramid = 14,

        [System.Runtime.Serialization.EnumMember(Value = @"FlowCellBarcodeImage")]
        FlowCellBarcodeImage = 15,

        [System.Runtime.Serialization.EnumMember(Value = @"RunSummary")]
        RunSummary = 16

    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum HardwareStatus
    {
        [System.Runtime.Serialization.EnumMember(Value = @"Unknown")]
        Unknown = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"Idle")]
        Idle = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"Busy")]
        Busy = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"InitializationStart")]
        InitializationStart = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"Initializing")]
        Initializing = 4,

        [System.Runtime.Serialization.EnumMember(Value = @"InitializationSuccess")]
        InitializationSuccess = 5,

        [System.Runtime.Serialization.EnumMember(Value = @"InitializationError")]
        InitializationError = 6,

        [System.Runtime.Serialization.EnumMember(Value = @"ShutdownStart")]
        ShutdownStart = 7,

        [System.Runtime.Serialization.EnumMember(Value = @"ShuttingDown")]
        ShuttingDown = 8,

        [System.Runtime.Serialization.EnumMember(Value = @"ShutdownSuccess")]
        ShutdownSuccess = 9,

        [System.Runtime.Serialization.EnumMember(Value = @"ShutdownError")]
        ShutdownError = 10,

        [System.Runtime.Serialization.EnumMember(Value = @"Shutdown")]
        Shutdown = 11,

        [System.Runtime.Serialization.EnumMember(Value = @"Running")]
        Running = 12,

        [System.Runtime.Serialization.EnumMember(Value = @"DeckValidation")]
        DeckValidation = 13,

        [System.Runtime.Serialization.EnumMember(Value = @"CheckTray")]
        CheckTray = 14,

        [System.Runtime.Serialization.EnumMember(Value = @"CheckWaste")]
        CheckWaste = 15,

        [System.Runtime.Serialization.EnumMember(Value = @"TissueFindScanSetupAndAcquire")]
        TissueFindScanSetupAndAcquire = 16,

        [System.Runtime.Serialization.EnumMember(Value = @"PreviewScan")]
        PreviewScan = 17,

        [System.Runtime.Serialization.EnumMember(Value = @"Cycling")]
        Cycling = 18,

        [System.Runtime.Serialization.EnumMember(Value = @"SystemClean")]
        SystemClean = 19,

        [System.Runtime.Serialization.EnumMember(Value = @"Faulted")]
        Faulted = 20,

        [System.Runtime.Serialization.EnumMember(Value = @"OnDemandSystemClean")]
        OnDemandSystemClean = 21,

        [System.Runtime.Serialization.EnumMember(Value = @"WaitingForDispository")]
        WaitingForDispository = 22,

        [System.Runtime.Serialization.EnumMember(Value = @"WaitingForFovSelection")]
        WaitingForFovSelection = 23,

        [System.Runtime.Serialization.EnumMember(Value = @"None")]
        None = 24

    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    [System.Flags]
    public enum MemberTypes
    {
        [System.Runtime.Serialization.EnumMember(Value = @"Constructor")]
        Constructor = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"Event")]
        Event = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"Field")]
        Field = 4,

        [System.Runtime.Serialization.EnumMember(Value = @"Method")]
        Method = 8,

        [System.Runtime.Serialization.EnumMember(Value = @"Property")]
        Property = 16,

        [System.Runtime.Serialization.EnumMember(Value = @"TypeInfo")]
        TypeInfo = 32,

        [System.Runtime.Serialization.EnumMember(Value = @"Custom")]
        Custom = 64,

        [System.Runtime.Serialization.EnumMember(Value = @"NestedType")]
        NestedType = 128,

        [System.Runtime.Serialization.EnumMember(Value = @"All")]
        All = 256

    }
}
