namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService {
    using System = global::System;
    
    /// <summary>Class representing a detailed scan area.</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public class ScanArea : TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService.Auditable 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("scanAreaId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid ScanAreaId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("flowCellId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Guid FlowCellId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("slideId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SlideId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("paddingOffsetX", Required = Newtonsoft.Json.Required.Always)]
        public int PaddingOffsetX { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("paddingOffsetY", Required = Newtonsoft.Json.Required.Always)]
        public int PaddingOffsetY { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("numberOfTiffLevels", Required = Newtonsoft.Json.Required.Always)]
        public int NumberOfTiffLevels { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("zoomScaleFactors", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<int> ZoomScaleFactors { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("scanAreaTypeId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Guid ScanAreaTypeId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("scanAreaType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService.ScanAreaTypes ScanAreaType { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("scanAreaTypeName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ScanAreaTypeName { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("imagingConstants", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService.ImagingConstants ImagingConstants { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("scanPolygon", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<System.Drawing.PointF> ScanPolygon { get; set; } = new System.Collections.ObjectModel.Collection<System.Drawing.PointF>();
    
    }
}
