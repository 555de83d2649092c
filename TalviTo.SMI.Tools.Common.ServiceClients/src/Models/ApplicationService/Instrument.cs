namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService {
    using System = global::System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class Instrument : Auditable {
        
        [Newtonsoft.Json.JsonPropertyAttribute("instrumentId", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid InstrumentId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("appState", Required=Newtonsoft.Json.Required.Always)]
        public string AppState { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("active", Required=Newtonsoft.Json.Required.Always)]
        public bool Active { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("cleaned", Required=Newtonsoft.Json.Required.Always)]
        public bool Cleaned { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("deviceSoftwareVersion", Required=Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required()]
        public string DeviceSoftwareVersion { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("deviceSerialNumber", Required=Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required()]
        public string DeviceSerialNumber { get; set; }
    
    }

}
