namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService {
    using System = global::System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class FieldOfView : Auditable {
        
        [Newtonsoft.Json.JsonPropertyAttribute("fieldOfViewId", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid FieldOfViewId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("flowCellId", Required=Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required()]
        public System.Guid FlowCellId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("slideId", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SlideId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("number", Required=Newtonsoft.Json.Required.Always)]
        public int Number { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("centerX_px", Required=Newtonsoft.Json.Required.Always)]
        public double CenterX_px { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("centerY_px", Required=Newtonsoft.Json.Required.Always)]
        public double CenterY_px { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("tags", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> Tags { get; set; }
    }

}
