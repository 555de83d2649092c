namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService
{
    #pragma warning disable 1591
    /// <summary>
    /// Body of a 400 reply: the service's error under "error".
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class ApiServiceErrorResponse
    {
        [Newtonsoft.Json.JsonProperty("error", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ApiServiceError Error { get; set; }
    }
    #pragma warning restore 1591
}
