namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService {
    using System = global::System;
    
    /// <summary>Class representing a cell segmentation profile.</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public class CellSegmentationProfile : TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService.Auditable 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("cellSegmentationProfileId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid CellSegmentationProfileId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("name", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public string Name { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("nuclearDiameterUm", Required = Newtonsoft.Json.Required.Always)]
        public double NuclearDiameterUm { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("cellDilationUm", Required = Newtonsoft.Json.Required.Always)]
        public double CellDilationUm { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("cellDiameterUm", Required = Newtonsoft.Json.Required.Always)]
        public double CellDiameterUm { get; set; }
    
    }
}
