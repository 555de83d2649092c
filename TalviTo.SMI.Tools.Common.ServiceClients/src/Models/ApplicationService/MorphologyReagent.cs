namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService {
    using System = global::System;
    
    /// <summary>Class representing a morphology reagent.</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public class MorphologyReagent : TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService.Auditable 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("morphologyReagentId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid MorphologyReagentId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("morphologyKitId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid MorphologyKitId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("exposureTimeMs", Required = Newtonsoft.Json.Required.Always)]
        public int ExposureTimeMs { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("fluorophoreId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Guid FluorophoreId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("fluorophore", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService.Fluorophore Fluorophore { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("biologicalTargets", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService.BiologicalTarget> BiologicalTargets { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("biologicalTargetNames", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> BiologicalTargetNames { get; set; }
    
    }
}
