namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService {
    using System = global::System;
    
    /// <summary>Class representing a morphology kit.</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public class MorphologyKit : TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService.Auditable 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("morphologyKitId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid MorphologyKitId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("source", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Source { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("name", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public string Name { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("morphologyKitTypeId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Guid MorphologyKitTypeId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("morphologyKitType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService.MorphologyKitTypes MorphologyKitType { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("morphologyKitTypeName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string MorphologyKitTypeName { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("focusChannel", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public string FocusChannel { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("tissue", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public string Tissue { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("analyteType", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public string AnalyteType { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("nuclearDiameter", Required = Newtonsoft.Json.Required.Always)]
        public double NuclearDiameter { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("cellDilation", Required = Newtonsoft.Json.Required.Always)]
        public double CellDilation { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("cellDiameter", Required = Newtonsoft.Json.Required.Always)]
        public double CellDiameter { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("morphologyReagents", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService.MorphologyReagent> MorphologyReagents { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("active", Required = Newtonsoft.Json.Required.Always)]
        public bool Active { get; set; }
    
    }
}
