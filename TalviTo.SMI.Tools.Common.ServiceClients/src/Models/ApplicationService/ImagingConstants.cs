namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService {
    using System = global::System;
    
    /// <summary>Class representing a imaging constants.</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public class ImagingConstants 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("instrumentConfigurationType", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public InstrumentType InstrumentConfigurationType { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("fovWidth_px", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int FovWidth_px { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("fovHeight_px", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int FovHeight_px { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("magnification", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double Magnification { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("pixelSize_um", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double PixelSize_um { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("objectiveNA", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double ObjectiveNA { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("tissueFindScanBinning", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int TissueFindScanBinning { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("previewScanBinning", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int PreviewScanBinning { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("c901Binning", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int C901Binning { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("c902Binning", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int C902Binning { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("reporterCyclingBinning", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int ReporterCyclingBinning { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("tileSize", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int TileSize { get; set; }
    
    }
}
