namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService
{
    using System = global::System;

    /// <summary>
    /// SequenceResult
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class SequenceResult 
    {

        /// <summary>
        /// ResultType
        /// </summary>
        [Newtonsoft.Json.JsonProperty("resultType", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public RequestResultType ResultType { get; set; }

        /// <summary>
        /// CompletionException
        /// </summary>
        [Newtonsoft.Json.JsonProperty("completionException", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public CompletionException CompletionException { get; set; }

        /// <summary>
        /// ErrorData
        /// </summary>
        [Newtonsoft.Json.JsonProperty("errorData", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ErrorPayload ErrorData { get; set; }

        /// <summary>
        /// GuardConditionFailed
        /// </summary>
        [Newtonsoft.Json.JsonProperty("guardConditionFailed", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool GuardConditionFailed { get; set; }

        /// <summary>
        /// GuardConditionResult
        /// </summary>
        [Newtonsoft.Json.JsonProperty("guardConditionResult", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public GuardConditionResult GuardConditionResult { get; set; }

    }

    /// <summary>
    /// ErrorPayload
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class ErrorPayload 
    {

        /// <summary>
        /// ResponseType
        /// </summary>
        [Newtonsoft.Json.JsonProperty("responseType", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public RecoveryType ResponseType { get; set; }

        /// <summary>
        /// SelfTestStatus
        /// </summary>
        [Newtonsoft.Json.JsonProperty("selfTestStatus", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public SelfTestResult SelfTestStatus { get; set; }

        /// <summary>
        /// DeckInterventions
        /// </summary>
        [Newtonsoft.Json.JsonProperty("deckInterventions", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore, ItemConverterType = typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public System.Collections.Generic.ICollection<DeckUserIntervention> DeckInterventions { get; set; }

        /// <summary>
        /// TrayInterventions
        /// </summary>
        [Newtonsoft.Json.JsonProperty("trayInterventions", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore, ItemConverterType = typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public System.Collections.Generic.ICollection<TrayUserIntervention> TrayInterventions { get; set; }

        /// <summary>
        /// WasteInterventions
        /// </summary>
        [Newtonsoft.Json.JsonProperty("wasteInterventions", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore, ItemConverterType = typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public System.Collections.Generic.ICollection<WasteUserIntervention> WasteInterventions { get; set; }

        /// <summary>
        /// Fault
        /// </summary>
        [Newtonsoft.Json.JsonProperty("fault", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public FaultData Fault { get; set; }

        /// <summary>
        /// ShouldPowerCycle
        /// </summary>
        [Newtonsoft.Json.JsonProperty("shouldPowerCycle", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool ShouldPowerCycle { get; set; }

    }

    /// <summary>
    /// ReplaceBottlesState
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class ReplaceBottlesState 
    {

        /// <summary>
        /// AppState
        /// </summary>
        [Newtonsoft.Json.JsonProperty("appState", Required = Newtonsoft.Json.Required.AllowNull)]
        public string AppState { get; set; }

        /// <summary>
        /// NumberOfTotalBottlesToReplace
        /// </summary>
        [Newtonsoft.Json.JsonProperty("numberOfTotalBottlesToReplace", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int NumberOfTotalBottlesToReplace { get; set; }

        /// <summary>
        /// NumberOfBottlesReplaced
        /// </summary>
        [Newtonsoft.Json.JsonProperty("numberOfBottlesReplaced", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int NumberOfBottlesReplaced { get; set; }

        /// <summary>
        /// BottleStates
        /// </summary>
        [Newtonsoft.Json.JsonProperty("bottleStates", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<BottleState> BottleStates { get; set; }

    }

    /// <summary>
    /// LoadFlowCellsState
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class LoadFlowCellsState 
    {

        /// <summary>
        /// AppState
        /// </summary>
        [Newtonsoft.Json.JsonProperty("appState", Required = Newtonsoft.Json.Required.AllowNull)]
        public string AppState { get; set; }

        /// <summary>
        /// NumberOfTotalFlowCellsToInsert
        /// </summary>
        [Newtonsoft.Json.JsonProperty("numberOfTotalFlowCellsToInsert", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int NumberOfTotalFlowCellsToInsert { get; set; }

        /// <summary>
        /// NumberOfFlowCellsInserted
        /// </summary>
        [Newtonsoft.Json.JsonProperty("numberOfFlowCellsInserted", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int NumberOfFlowCellsInserted { get; set; }

        /// <summary>
        /// NumberOfFlowCellsNotInserted
        /// </summary>
        [Newtonsoft.Json.JsonProperty("numberOfFlowCellsNotInserted", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int NumberOfFlowCellsNotInserted { get; set; }

        /// <summary>
        /// NumberOfFlowCellsUnloaded
        /// </summary>
        [Newtonsoft.Json.JsonProperty("numberOfFlowCellsUnloaded", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int NumberOfFlowCellsUnloaded { get; set; }

        /// <summary>
        /// NumberOfFlowCellsNotUnloaded
        /// </summary>
        [Newtonsoft.Json.JsonProperty("numberOfFlowCellsNotUnloaded", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int NumberOfFlowCellsNotUnloaded { get; set; }

        /// <summary>
        /// NumberOfTotalFlowCellsToScanAreaApprove
        /// </summary>
        [Newtonsoft.Json.JsonProperty("numberOfTotalFlowCellsToScanAreaApprove", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int NumberOfTotalFlowCellsToScanAreaApprove { get; set; }

        /// <summary>
        /// NumberOfFlowCellsScanAreaApproved
        /// </summary>
        [Newtonsoft.Json.JsonProperty("numberOfFlowCellsScanAreaApproved", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int NumberOfFlowCellsScanAreaApproved { get; set; }

        /// <summary>
        /// NumberOfFlowCellsNotScanAreaApproved
        /// </summary>
        [Newtonsoft.Json.JsonProperty("numberOfFlowCellsNotScanAreaApproved", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int NumberOfFlowCellsNotScanAreaApproved { get; set; }

        /// <summary>
        /// SlotStates
        /// </summary>
        [Newtonsoft.Json.JsonProperty("slotStates", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<FlowCellSlotState> SlotStates { get; set; }

    }

    /// <summary>
    /// FlowCellSlotState
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class FlowCellSlotState 
    {

        /// <summary>
        /// FlowCellId
        /// </summary>
        [Newtonsoft.Json.JsonProperty("flowCellId", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid FlowCellId { get; set; }

        /// <summary>
        /// Slot
        /// </summary>
        [Newtonsoft.Json.JsonProperty("slot", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Slot { get; set; }

        /// <summary>
        /// Barcode
        /// </summary>
        [Newtonsoft.Json.JsonProperty("barcode", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Barcode { get; set; }

        /// <summary>
        /// SlideId
        /// </summary>
        [Newtonsoft.Json.JsonProperty("slideId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SlideId { get; set; }

        /// <summary>
        /// Status
        /// </summary>
        [Newtonsoft.Json.JsonProperty("status", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public SlotStateType Status { get; set; }

        /// <summary>
        /// Used
        /// </summary>
        [Newtonsoft.Json.JsonProperty("used", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Used { get; set; }

        /// <summary>
        /// Unloaded
        /// </summary>
        [Newtonsoft.Json.JsonProperty("unloaded", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Unloaded { get; set; }

        /// <summary>
        /// ScanAreaApproved
        /// </summary>
        [Newtonsoft.Json.JsonProperty("scanAreaApproved", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool ScanAreaApproved { get; set; }

        /// <summary>
        /// FovSelectionApproved
        /// </summary>
        [Newtonsoft.Json.JsonProperty("fovSelectionApproved", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool FovSelectionApproved { get; set; }

    }

    /// <summary>
    /// DeckValidationResult
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class DeckValidationResult : SequenceResult
    {

        /// <summary>
        /// Bottle1Connected
        /// </summary>
        [Newtonsoft.Json.JsonProperty("bottle1Connected", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Bottle1Connected { get; set; }

        /// <summary>
        /// Bottle2Connected
        /// </summary>
        [Newtonsoft.Json.JsonProperty("bottle2Connected", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Bottle2Connected { get; set; }

        /// <summary>
        /// Bottle3Connected
        /// </summary>
        [Newtonsoft.Json.JsonProperty("bottle3Connected", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Bottle3Connected { get; set; }

        /// <summary>
        /// Bottle4Connected
        /// </summary>
        [Newtonsoft.Json.JsonProperty("bottle4Connected", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Bottle4Connected { get; set; }

        /// <summary>
        /// FlowcellStateValid
        /// </summary>
        [Newtonsoft.Json.JsonProperty("flowcellStateValid", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool FlowcellStateValid { get; set; }

        /// <summary>
        /// DeckIsValid
        /// </summary>
        [Newtonsoft.Json.JsonProperty("deckIsValid", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool DeckIsValid { get; set; }

    }

    /// <summary>
    /// FlowCellMetadata
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class FlowCellMetadata 
    {

            /// <summary>
            /// RunID
            /// </summary>
            [Newtonsoft.Json.JsonProperty("runID", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public System.Guid RunID { get; set; }

            /// <summary>
            /// RunRootDirectory
            /// </summary>
            [Newtonsoft.Json.JsonProperty("runRootDirectory", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string RunRootDirectory { get; set; }

            /// <summary>
            /// Slot1FlowCell
            /// </summary>
            [Newtonsoft.Json.JsonProperty("slot1FlowCell", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public FlowCellIdentifiers Slot1FlowCell { get; set; }

            /// <summary>
            /// Slot2FlowCell
            /// </summary>
            [Newtonsoft.Json.JsonProperty("slot2FlowCell", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public FlowCellIdentifiers Slot2FlowCell { get; set; }

            /// <summary>
            /// Slot3FlowCell
            /// </summary>
            [Newtonsoft.Json.JsonProperty("slot3FlowCell", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public FlowCellIdentifiers Slot3FlowCell { get; set; }

            /// <summary>
            /// Slot4FlowCell
            /// </summary>
            [Newtonsoft.Json.JsonProperty("slot4FlowCell", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public FlowCellIdentifiers Slot4FlowCell { get; set; }

    }

    /// <summary>
    /// FlowCellIdentifiers
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class FlowCellIdentifiers 
    {

            /// <summary>
            /// Name
            /// </summary>
            [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string Name { get; set; }

            /// <summary>
            /// Id
            /// </summary>
            [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public System.Guid Id { get; set; }

    }

    /// <summary>
    /// HealthCheckRegistration
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class HealthCheckRegistration 
    {

        /// <summary>
        /// Factory
        /// </summary>
        [Newtonsoft.Json.JsonProperty("factory", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public FuncOfIServiceProviderAndIHealthCheck Factory { get; set; }

        /// <summary>
        /// FailureStatus
        /// </summary>
        [Newtonsoft.Json.JsonProperty("failureStatus", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public HealthStatus FailureStatus { get; set; }

        /// <summary>
        /// Timeout
        /// </summary>
        [Newtonsoft.Json.JsonProperty("timeout", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Timeout { get; set; }

        /// <summary>
        /// Name
        /// </summary>
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Name { get; set; }

        /// <summary>
        /// Tags
        /// </summary>
        [Newtonsoft.Json.JsonProperty("tags", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> Tags { get; set; }

    }

    /// <summary>
    /// Delegate
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public abstract partial class Delegate 
    {

        /// <summary>
        /// Target
        /// </summary>
        [Newtonsoft.Json.JsonProperty("target", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public object Target { get; set; }

        /// <summary>
        /// Method
        /// </summary>
        [Newtonsoft.Json.JsonProperty("method", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public MethodInfo Method { get; set; }

    }

    /// <summary>
    /// MethodInfo
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public abstract partial class MethodInfo : MethodBase
    {

        /// <summary>
        /// MemberType
        /// </summary>
        [Newtonsoft.Json.JsonProperty("memberType", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public MemberTypes MemberType { get; set; }

        /// <summary>
        /// ReturnParameter
        /// </summary>
        [Newtonsoft.Json.JsonProperty("returnParameter", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ParameterInfo ReturnParameter { get; set; }

        /// <summary>
        /// ReturnType
        /// </summary>
        [Newtonsoft.Json.JsonProperty("returnType", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ReturnType { get; set; }

    }

    /// <summary>
    /// ParameterInfo
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class ParameterInfo 
    {

        /// <summary>
        /// Attributes
        /// </summary>
        [Newtonsoft.Json.JsonProperty("attributes", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public ParameterAttributes Attributes { get; set; }

        /// <summary>
        /// Member
        /// </summary>
        [Newtonsoft.Json.JsonProperty("member", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public MemberInfo Member { get; set; }

        /// <summary>
        /// Name
        /// </summary>
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Name { get; set; }

        /// <summary>
        /// ParameterType
        /// </summary>
        [Newtonsoft.Json.JsonProperty("parameterType", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ParameterType { get; set; }

        /// <summary>
        /// Position
        /// </summary>
        [Newtonsoft.Json.JsonProperty("position", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int Position { get; set; }

        /// <summary>
        /// IsIn
        /// </summary>
        [Newtonsoft.Json.JsonProperty("isIn", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool IsIn { get; set; }

        /// <summary>
        /// IsLcid
        /// </summary>
        [Newtonsoft.Json.JsonProperty("isLcid", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool IsLcid { get; set; }

        /// <summary>
        /// IsOptional
        /// </summary>
        [Newtonsoft.Json.JsonProperty("isOptional", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool IsOptional { get; set; }

        /// <summary>
        /// IsOut
        /// </summary>
        [Newtonsoft.Json.JsonProperty("isOut", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool IsOut { get; set; }

        /// <summary>
        /// IsRetval
        /// </summary>
        [Newtonsoft.Json.JsonProperty("isRetval", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool IsRetval { get; set; }

        /// <summary>
        /// DefaultValue
        /// </summary>
        [Newtonsoft.Json.JsonProperty("defaultValue", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public object DefaultValue { get; set; }

        /// <summary>
        /// RawDefaultValue
        /// </summary>
        [Newtonsoft.Json.JsonProperty("rawDefaultValue", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public object RawDefaultValue { get; set; }

        /// <summary>
        /// HasDefaultValue
        /// </summary>
        [Newtonsoft.Json.JsonProperty("hasDefaultValue", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool HasDefaultValue { get; set; }

        /// <summary>
        /// CustomAttributes
        /// </summary>
        [Newtonsoft.Json.JsonProperty("customAttributes", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<CustomAttributeData> CustomAttributes { get; set; }

        /// <summary>
        /// MetadataToken
        /// </summary>
        [Newtonsoft.Json.JsonProperty("metadataToken", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int MetadataToken { get; set; }

    }

    /// <summary>
    /// MemberInfo
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public abstract partial class MemberInfo 
    {

        /// <summary>
        /// Module
        /// </summary>
        [Newtonsoft.Json.JsonProperty("module", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Module Module { get; set; }

        /// <summary>
        /// CustomAttributes
        /// </summary>
        [Newtonsoft.Json.JsonProperty("customAttributes", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<CustomAttributeData> CustomAttributes { get; set; }

        /// <summary>
        /// IsCollectible
        /// </summary>
        [Newtonsoft.Json.JsonProperty("isCollectible", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool IsCollectible { get; set; }

        /// <summary>
        /// MetadataToken
        /// </summary>
        [Newtonsoft.Json.JsonProperty("metadataToken", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int MetadataToken { get; set; }

    }

}
