namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService
{
    #pragma warning disable 1591
    /// <summary>
    /// Body of a 400 reply: the service's error under "error".
    /// </summary>
    public partial class ApiServiceErrorResponse
    {
        [Newtonsoft.Json.JsonProperty("error", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ApiServiceError Error { get; set; }
    }
    #pragma warning restore 1591
}
