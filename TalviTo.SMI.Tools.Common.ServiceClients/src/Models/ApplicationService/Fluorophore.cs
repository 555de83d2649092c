namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService {
    using System = global::System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class Fluorophore : Auditable {
        
        [Newtonsoft.Json.JsonPropertyAttribute("fluorophoreId", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid FluorophoreId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("name", Required=Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required()]
        public string Name { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("excitation", Required=Newtonsoft.Json.Required.Always)]
        public int Excitation { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("emission", Required=Newtonsoft.Json.Required.Always)]
        public int Emission { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("channelId", Required=Newtonsoft.Json.Required.Always)]
        public int ChannelId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("channel", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public Channel Channel { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("hdr", Required=Newtonsoft.Json.Required.Always)]
        public int Hdr { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("segmentation", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Segmentation { get; set; }
    
    }

}
