/*
 * Values for an OpenID Connect authorization-code request: authorization and token endpoints,
 * client id, redirect URI and code challenge method.
 */
namespace TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration
{
    public class OidcSettings
    {
        public string AuthorizationEndpoint { get; set; }

        public string TokenEndpoint { get; set; }

        public string ClientId { get; set; }

        public string RedirectUri { get; set; }

        public string CodeChallengeMethod { get; set; }
    }
}
