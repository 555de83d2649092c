using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json.Converters;
using FlowCellProgress = TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService.FlowCellProgress;

namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.HardwareService
{

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class AutomationState
    {
        [JsonProperty("currentProcessingSequenceName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? CurrentProcessingSequenceName { get; set; }

        [JsonProperty("processingState", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public AutomationProcessingState ProcessingState { get; set; }

    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class CyclingProgress
    {
        [JsonProperty("flowCellsProgress", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<FlowCellProgressCycling> FlowCellsProgress { get; set; } = new System.Collections.ObjectModel.Collection<FlowCellProgressCycling>();

    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class FlowCellProgressCycling : FlowCellProgress
    {
        [JsonProperty("countingCycleNumber", Required = Newtonsoft.Json.Required.Always)]
        public int CountingCycleNumber { get; set; }

        [JsonProperty("reporterCycleNumber", Required = Newtonsoft.Json.Required.Always)]
        public int ReporterCycleNumber { get; set; }

        [JsonProperty("estimatedCompletionTimeUtc", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? EstimatedCompletionTimeUtc { get; set; }

    }
}
