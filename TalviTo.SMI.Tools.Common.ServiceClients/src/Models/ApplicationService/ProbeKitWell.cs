namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService {
    using System = global::System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class ProbeKitWell : Auditable {
        
        [Newtonsoft.Json.JsonPropertyAttribute("probeKitWellId", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid ProbeKitWellId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("probeKitId", Required=Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required()]
        public System.Guid ProbeKitId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("wellTypeId", Required=Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required()]
        public System.Guid WellTypeId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("wellType", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public WellTypes WellType { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("wellName", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string WellName { get; set; }
    
    }

}
