namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService {
    using System = global::System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class FlowCellBarcodeRead {
        
        [Newtonsoft.Json.JsonPropertyAttribute("barcode", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Barcode { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("imageFilePath", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ImageFilePath { get; set; }
    
    }

}
