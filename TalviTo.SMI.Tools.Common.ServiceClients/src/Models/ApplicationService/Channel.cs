namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService {
    using System = global::System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class Channel : Auditable {
        
        [Newtonsoft.Json.JsonPropertyAttribute("channelId", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int ChannelId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("name", Required=Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required()]
        public string Name { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("colorMapId", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int ColorMapId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("colorMap", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public ColorMap ColorMap { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("defaultColorMap", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DefaultColorMap { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("defaultMinIntensity", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        [System.ComponentModel.DataAnnotations.Range(0, 65535)]
        public int DefaultMinIntensity { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("defaultMaxIntensity", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        [System.ComponentModel.DataAnnotations.Range(0, 65535)]
        public int DefaultMaxIntensity { get; set; }
    
    }

}
