namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService {
    using System = global::System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class ProbeKit : Auditable {
        
        [Newtonsoft.Json.JsonPropertyAttribute("probeKitId", Required=Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required()]
        public System.Guid ProbeKitId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("source", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Source { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("name", Required=Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required()]
        public string Name { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("probeKitTypeId", Required=Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required()]
        public System.Guid ProbeKitTypeId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("probeKitType", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public ProbeKitTypes ProbeKitType { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("probeKitTypeName", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ProbeKitTypeName { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("analyteType", Required=Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required()]
        public string AnalyteType { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("readoutConfiguration", Required=Newtonsoft.Json.Required.Always)]
        public int ReadoutConfiguration { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("active", Required=Newtonsoft.Json.Required.Always)]
        public bool Active { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("numberOfCycles", Required=Newtonsoft.Json.Required.Always)]
        public int NumberOfCycles { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("isCustomKit", Required=Newtonsoft.Json.Required.Default)]
        public bool IsCustomKit { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("probeKitWells", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<ProbeKitWell> ProbeKitWells { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("totalReporterCycles", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int TotalReporterCycles { get; set; }
    
    }

}
