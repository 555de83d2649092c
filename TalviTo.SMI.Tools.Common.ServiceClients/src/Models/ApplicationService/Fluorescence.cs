namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService {
    using System = global::System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class Fluorescence : Auditable {
        
        [Newtonsoft.Json.JsonPropertyAttribute("fluorescenceId", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid FluorescenceId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("channelId", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int ChannelId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("fluorophoreId", Required=Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required()]
        public System.Guid FluorophoreId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("fluorophore", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public Fluorophore Fluorophore { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("fluorophoreName", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string FluorophoreName { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("exposureTimeMs", Required=Newtonsoft.Json.Required.Always)]
        public int ExposureTimeMs { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("morphologyKitTypeId", Required=Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required()]
        public System.Guid MorphologyKitTypeId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("morphologyKitType", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public MorphologyKitTypes MorphologyKitType { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("morphologyKitTypeName", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string MorphologyKitTypeName { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("morphologyKitId", Required=Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required()]
        public System.Guid MorphologyKitId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("morphologyKitName", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string MorphologyKitName { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("morphologyReagentId", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid MorphologyReagentId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("fluorescenceBiologicalTargets", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<FluorescenceBiologicalTarget> FluorescenceBiologicalTargets { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("biologicalTargetNames", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> BiologicalTargetNames { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("biologicalTargetIds", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<System.Guid> BiologicalTargetIds { get; set; }
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class FluorescenceBiologicalTarget : Auditable {
        
        [Newtonsoft.Json.JsonPropertyAttribute("fluorescenceId", Required=Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required()]
        public System.Guid FluorescenceId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("biologicalTargetName", Required=Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required()]
        public string BiologicalTargetName { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("biologicalTargetId", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid BiologicalTargetId { get; set; }
    
    }

}
