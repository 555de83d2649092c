/*
 * Contract that AuthClientAdapter implements for two sign-in paths: a browser authorization-code
 * flow built on a code verifier and challenge, and a Windows credential check. It also covers
 * helpers that build HttpClients for an SMIWindowsService. Error and CodeVerifier carry state from
 * one call to the next.
 */
using TalviTo.SMI.Common.ServiceAdapters.Events;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration;
using System.Net.Http;
using System.Threading.Tasks;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.AuthClientAdapter
{
    public interface IAuthClientAdapter
    {
        string Error { get; set; }
        string AccessToken { get; set; }
        string CodeVerifier { get; set; }
        void StartOAuthWorkflow();
        string GenerateCodeVerifier();
        string GenerateCodeChallenge(string codeVerifier);
        string GetAuthorizationRequestUrl(string codeChallenge, string codeVerifier);
        Task<string> RequestAccessTokenAsync(string authorizationCode);
        Task<string> GetAccessToken(SMIWindowsService service);
        HttpClient SetBearerToken(SMIWindowsService service, string access_token);
        HttpClient CreateHttpClient(SMIWindowsService service);
        bool StartWindowsAuthWorkflow();
    }
}
