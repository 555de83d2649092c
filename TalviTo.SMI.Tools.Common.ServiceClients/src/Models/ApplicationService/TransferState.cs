namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService {
    using System = global::System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class TransferState {
        
        [Newtonsoft.Json.JsonPropertyAttribute("runTransferStates", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<RunTransferState> RunTransferStates { get; set; }
    
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class RunTransferState {
        
        [Newtonsoft.Json.JsonPropertyAttribute("flowCellTransferStates", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<FlowCellTransferState> FlowCellTransferStates { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("runId", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid RunId { get; set; }
    
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class FlowCellTransferState {
        
        [Newtonsoft.Json.JsonPropertyAttribute("flowCellId", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid FlowCellId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("slideId", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SlideId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("barcode", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Barcode { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("schemaTransmissionStates", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<SchemaTransmissionState> SchemaTransmissionStates { get; set; }
    
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class SchemaTransmissionState {
        
        [Newtonsoft.Json.JsonPropertyAttribute("schemaName", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SchemaName { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("transmissionStatus", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public TransmissionStatus TransmissionStatus { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("batchIdTransmissionStatusMaps", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<BatchIdTransmissionStatusMap> BatchIdTransmissionStatusMaps { get; set; }
    
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class BatchIdTransmissionStatusMap {
        
        [Newtonsoft.Json.JsonPropertyAttribute("batchId", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid BatchId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("batchTransmissionStatus", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public TransmissionStatus BatchTransmissionStatus { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("totalFiles", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int TotalFiles { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("transferredFiles", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int TransferredFiles { get; set; }
    
    }

}
