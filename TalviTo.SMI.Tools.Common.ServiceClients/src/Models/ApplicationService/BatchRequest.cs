namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService
{
    #pragma warning disable 1591
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class BatchRequest 
    {
        [Newtonsoft.Json.JsonProperty("files", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<File> Files { get; set; }

        [Newtonsoft.Json.JsonProperty("flowCellId", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid FlowCellId { get; set; }

        [Newtonsoft.Json.JsonProperty("runId", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid RunId { get; set; }

        [Newtonsoft.Json.JsonProperty("batchSchemaType", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public BatchSchemaType BatchSchemaType { get; set; }

        [Newtonsoft.Json.JsonProperty("slideId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SlideId { get; set; }

        [Newtonsoft.Json.JsonProperty("batchSchemaTypeName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string BatchSchemaTypeName { get; set; }
    }
    #pragma warning restore 1591
}
