namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService {
    using System = global::System;
    
    /// <summary>Class representing a FlowCell.</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public class FlowCell : TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService.Auditable 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("flowCellId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid FlowCellId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("cesFlowCellId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid? CesFlowCellId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("slideId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public string SlideId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("barCode", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public string BarCode { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("prebleachingProfileId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid? PrebleachingProfileId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("prebleachingProfile", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService.PrebleachingProfile PrebleachingProfile { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("cellSegmentationProfileId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid? CellSegmentationProfileId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("cellSegmentationProfile", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService.CellSegmentationProfile CellSegmentationProfile { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("cleaningTrayLotIdentifier", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CleaningTrayLotIdentifier { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("trayLotIdentifier", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TrayLotIdentifier { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("bottle1LotIdentifier", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Bottle1LotIdentifier { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("bottle2LotIdentifier", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Bottle2LotIdentifier { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("bottle3LotIdentifier", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Bottle3LotIdentifier { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("bottle4LotIdentifier", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Bottle4LotIdentifier { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("saveFieldOfFovZStackImages", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool SaveFieldOfFovZStackImages { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("runId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid? RunId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("run", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService.Run Run { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("ownerId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid? OwnerId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("ownerName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string OwnerName { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("selected", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Selected { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("used", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Used { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("unloaded", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Unloaded { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("active", Required = Newtonsoft.Json.Required.Always)]
        public bool Active { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("tags", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> Tags { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("notes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Notes { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("slotNumber", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SlotNumber { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("blockId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string BlockId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("sectionNumber", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SectionNumber { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("blockPositionMicrons", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? BlockPositionMicrons { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("sectionThicknessMicrons", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SectionThicknessMicrons { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("state", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string State { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("status", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Status { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("scanAreaDefaultId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid? ScanAreaDefaultId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("scanAreaDefault", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService.ScanArea ScanAreaDefault { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("scanAreaTissueFindId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid? ScanAreaTissueFindId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("scanAreaTissueFind", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService.ScanArea ScanAreaTissueFind { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("scanAreaApproved", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool ScanAreaApproved { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("scanAreaPreviewScanId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid? ScanAreaPreviewScanId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("scanAreaPreviewScan", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService.ScanArea ScanAreaPreviewScan { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("fovSelectionApproved", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool FovSelectionApproved { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("morphologyKits", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService.MorphologyKit> MorphologyKits { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("morphologyKitNames", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> MorphologyKitNames { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("morphologyKitIds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<System.Guid> MorphologyKitIds { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("probeKits", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService.ProbeKit> ProbeKits { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("probeKitNames", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> ProbeKitNames { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("probeKitIds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<System.Guid> ProbeKitIds { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("fovCount", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int FovCount { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("analyte", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Analyte { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("fieldOfViews", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService.FieldOfView> FieldOfViews { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("files", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService.File> Files { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("fluorescences", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService.Fluorescence> Fluorescences { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("renderSettings", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService.RenderSetting> RenderSettings { get; set; }
    
    }
}
