namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService {
    using System = global::System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class RenderSetting : Auditable {
        
        [Newtonsoft.Json.JsonPropertyAttribute("renderSettingId", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid RenderSettingId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("channelColorName", Required=Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required()]
        public string ChannelColorName { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("channelId", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        [System.ComponentModel.DataAnnotations.Range(1, 5)]
        public int ChannelId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("channel", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public Channel Channel { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("colorMapId", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int ColorMapId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("colorMap", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public ColorMap ColorMap { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("flowCellId", Required=Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required()]
        public System.Guid FlowCellId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("slideId", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SlideId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("minIntensity", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        [System.ComponentModel.DataAnnotations.Range(0, 65535)]
        public int MinIntensity { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("maxIntensity", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        [System.ComponentModel.DataAnnotations.Range(0, 65535)]
        public int MaxIntensity { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("visible", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Visible { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("scanLayerImageId", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid ScanLayerImageId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("userId", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid UserId { get; set; }
    
    }

}
