namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService
{
    /// <summary>
    /// Schema of the health check factory delegate (Func&lt;IServiceProvider, IHealthCheck&gt;).
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class FuncOfIServiceProviderAndIHealthCheck : Delegate
    {
    }
}
