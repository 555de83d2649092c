/*
 * Authenticates users in two ways and builds HttpClients for calls to an SMIWindowsService. In the
 * browser path, StartOAuthWorkflow stores a fresh CodeVerifier, hashes it into a code challenge,
 * builds the authorization URL from OidcSettings and opens it with the executable from
 * IChromePathFinderAdapter. RequestAccessTokenAsync later trades the returned code for an access
 * token using that same stored CodeVerifier, so it must run after StartOAuthWorkflow on the same
 * instance. In the Windows path, the user is prompted through CredUI, the entered credentials are
 * unpacked, and LogonUser checks them. GetAccessToken and StartWindowsAuthWorkflow report failure
 * by setting Error and returning null or false instead of throwing.
 */
using Microsoft.Extensions.Options;
using TalviTo.SMI.Tools.Common.APIVersion;
using TalviTo.SMI.Tools.Common.ServiceAdapters.ChromePathFinderAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using static TalviTo.SMI.Tools.Common.ServiceAdapters.Helpers.JsonHelpers;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.AuthClientAdapter
{
    public class AuthClientAdapter : IAuthClientAdapter
    {
        // CredUI limits and flags
        private const int CREDUI_MAX_USERNAME_LENGTH = 100;
        /// <summary>
        /// These capacities size the StringBuilders in StartWindowsAuthWorkflow and are also passed
        /// as the in/out lengths to CredUnPackAuthenticationBuffer; the domain buffer reuses the
        /// username limit.
        /// </summary>
        private const int CREDUI_MAX_PASSWORD_LENGTH = 100;
        /// <summary>
        /// Passed as the dwFlags argument of CredUnPackAuthenticationBuffer.
        /// </summary>
        private const int CREDUI_GENERIC = 0x1;
 
        // WIN32 CredUI structure
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct CREDUI_INFO
        {
            public int cbSize;
            public IntPtr hwndParent;
            public string pszMessageText;
            public string pszCaptionText;
            public IntPtr hbmBanner;
        }

        // CredUI flags
        private const int CREDUIWIN_AUTHPACKAGE_ONLY = 0x00000010;
        private const int CREDUIWIN_GENERIC = 0x00000001;
        private const int CREDUIWIN_SECURE_PROMPT = 0x00001000;

        // Import functions from CredUI
        [DllImport("credui.dll", CharSet = CharSet.Unicode)]
        public static extern int CredUIPromptForWindowsCredentials(ref CREDUI_INFO pUiInfo, int dwAuthError,
            ref uint pulAuthPackage, IntPtr pvInAuthReserved, uint ulInAuthBufferSize, out IntPtr ppvOutAuthBuffer,
            out uint pulOutAuthBufferSize, ref bool pfSave, int dwFlags);

        /// <summary>
        /// Fills the three StringBuilders from the buffer that CredUIPromptForWindowsCredentials
        /// returned; each ref length goes in as the matching builder's capacity.
        /// </summary>
        [DllImport("credui.dll", CharSet = CharSet.Unicode)]
        public static extern bool CredUnPackAuthenticationBuffer(int dwFlags, IntPtr pAuthBuffer, uint cbAuthBuffer,
            StringBuilder pszUserName, ref int pcchMaxUserName, StringBuilder pszDomainName, ref int pcchMaxDomainame,
            StringBuilder pszPassword, ref int pcchMaxPassword);

        /// <summary>
        /// On success hands back a token handle through phToken, which the caller has to release
        /// with CloseHandle.
        /// </summary>
        [DllImport("Advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern bool LogonUser(
             string lpszUsername,
             string lpszDomain,
             string lpszPassword,
             int dwLogonType,
             int dwLogonProvider,
             out IntPtr phToken);

        [DllImport("kernel32.dll", EntryPoint = "CloseHandle")]
        public static extern bool CloseHandle(IntPtr hObject);

        /// <summary>
        /// Set by GetAccessToken and StartWindowsAuthWorkflow when they fail, and not cleared by a
        /// later success, so it can still hold an older message.
        /// </summary>
        public string Error { get; set; }

        public string AccessToken { get; set; }

        /// <summary>
        /// Written by StartOAuthWorkflow and read by RequestAccessTokenAsync; a second
        /// StartOAuthWorkflow replaces it, so a code from the earlier browser session no longer
        /// pairs with it.
        /// </summary>
        public string CodeVerifier { get; set; }

        private readonly OidcSettings oidcSettings;
        private readonly IChromePathFinderAdapter chromePathFinderAdapter;
        private readonly ICosMxServiceAPIAdapter cosMxServiceAPIAdapter;


        public AuthClientAdapter(IOptions<OidcSettings> oidcSettings, IChromePathFinderAdapter chromePathFinderAdapter, ICosMxServiceAPIAdapter cosMxServiceAPIAdapter)
        {
            // The options value is read once here, so this instance keeps the settings it was
            // built with.
            this.oidcSettings = oidcSettings.Value;
            this.chromePathFinderAdapter = chromePathFinderAdapter;
            this.cosMxServiceAPIAdapter = cosMxServiceAPIAdapter;
        }

        /// <summary>
        /// GetAccessTokenUrl is used as a format string, so any {0} in it becomes service.ApiScope.
        /// The request goes through a client from CreateHttpClient, a relative url resolves against
        /// service.BaseUrl, and DeserializeResponse turns the reply into the token string.
        /// </summary>
        public async Task<string> GetAccessToken(SMIWindowsService service)
        {
            try

            {
                var url = $"{this.cosMxServiceAPIAdapter.GetAccessTokenUrl}";
                url = string.Format(url, service.ApiScope);
                var httpClient = CreateHttpClient(service);
                var response = await httpClient.GetAsync(url);
                var access_token = DeserializeResponse<string>(response);
                return access_token;
            }
            catch (Exception ex)
            {
                // Any exception lands here with the same not-running text plus the exception
                // message, whether it comes from string.Format, the Uri built in CreateHttpClient,
                // the request or deserialization.
                this.Error = $"{service.Name} is not running, cannot request access token. {ex.Message}";
                return null;
            }
        }
        /// <summary>
        /// Returns a fresh client from CreateHttpClient with a Bearer Authorization header added on
        /// top of its other default headers; the caller owns the client.
        /// </summary>
        public HttpClient SetBearerToken(SMIWindowsService service, string access_token)
        {
            var httpClient = CreateHttpClient(service);
            httpClient.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", access_token);
            return httpClient;
        }
        
        /// <summary>
        /// Builds a new HttpClient on every call and leaves disposal to the caller. new Uri throws
        /// if service.BaseUrl is not an absolute URI. The client_id, client_secret, grant_type and
        /// scope values go out as default request headers on every request made with it.
        /// </summary>
        public HttpClient CreateHttpClient(SMIWindowsService service)
        {
            var httpClient = new HttpClient();
            httpClient.BaseAddress = new Uri(service.BaseUrl);
            httpClient.Timeout = TimeSpan.FromSeconds(100);
            httpClient.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
            httpClient.DefaultRequestHeaders.Add("client_id", "YOUR_CLIENT_ID");
            httpClient.DefaultRequestHeaders.Add("client_secret", "YOUR_CLIENT_SECRET");
            httpClient.DefaultRequestHeaders.Add("grant_type", "ClientCredentials");
            httpClient.DefaultRequestHeaders.Add("scope", service.ApiScope);
            return httpClient;
        }

        /// <summary>
        /// Draws 64 characters one at a time through GetInt32 from the 66 letters, digits and -._~,
        /// so the result can sit in a URL or form body without escaping.
        /// </summary>
        public string GenerateCodeVerifier()
        {
            const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789-._~";
            var bytes = new char[64];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = chars[GetInt32(chars.Length)];
            }
            return new string(bytes);
        }

        /// <summary>
        /// net48 has no RandomNumberGenerator.GetInt32: draws bytes from the cryptographic RNG and
        /// drops those past the last whole multiple of toExclusive (at most 256), so that every
        /// value stays equally likely.
        /// </summary>
        private static int GetInt32(int toExclusive)
        {
            var random = new byte[1];
            using (var rng = RandomNumberGenerator.Create())
            {
                // With the 66-character set of GenerateCodeVerifier, 256 % 66 = 58, so bytes 198
                // to 255 are drawn again and bytes 0 to 197 map onto each index exactly three
                // times.
                do { rng.GetBytes(random); } while (random[0] >= 256 - 256 % toExclusive);
            }
            return random[0] % toExclusive;
        }

        /// <summary>
        /// Hashes the UTF-8 bytes of the verifier with SHA-256 and base64url-encodes the 32-byte
        /// digest: its 44 base64 characters lose their single '=' pad to leave 43, and + and /
        /// become - and _.
        /// </summary>
        public string GenerateCodeChallenge(string codeVerifier)
        {
            using (var sha256 = System.Security.Cryptography.SHA256.Create()) {
                var bytes = Encoding.UTF8.GetBytes(codeVerifier);
                return Convert.ToBase64String(sha256.ComputeHash(bytes))
                    .TrimEnd('=')
                    .Replace('+', '-')
                    .Replace('/', '_');
            }
        }

        /// <summary>
        /// The codeChallenge is escaped into the query, but CodeChallengeMethod from OidcSettings
        /// is inserted as it stands. The scope list is fixed here, and state is a new GUID on each
        /// call.
        /// </summary>
        public string GetAuthorizationRequestUrl(string codeChallenge, string codeVerifier)
        {

            // Construct the URL for the OAuth authorization endpoint
            var authorizationUrl =
                $"{this.oidcSettings.AuthorizationEndpoint}?" +
                $"client_id={Uri.EscapeDataString(this.oidcSettings.ClientId)}" +
                $"&redirect_uri={Uri.EscapeDataString(this.oidcSettings.RedirectUri)}" +
                "&response_type=code" +
                $"&code_challenge_method={this.oidcSettings.CodeChallengeMethod}" +
                $"&code_challenge={Uri.EscapeDataString(codeChallenge)}" +
                "&response_mode=query" +
                $"&scope={Uri.EscapeDataString($"openid email profile api.dta")}" +
                $"&state={Guid.NewGuid()}";
            return authorizationUrl;
        }

        /// <summary>
        /// Posts a form-encoded authorization_code grant with the stored CodeVerifier, which must
        /// be the verifier whose challenge went into the authorization URL. It then reads
        /// access_token from the JSON reply through a dynamic object.
        /// </summary>
        public async Task<string> RequestAccessTokenAsync(string authorizationCode)
        {
            var tokenEndpoint = this.oidcSettings.TokenEndpoint;
            var redirectUri = this.oidcSettings.RedirectUri;
            var clientId = this.oidcSettings.ClientId;
            var clientSecret = "";
            var codeVerifier = CodeVerifier;

            var content = new FormUrlEncodedContent(new[]
            {
                new KeyValuePair<string, string>("grant_type", "authorization_code"),
                new KeyValuePair<string, string>("code", authorizationCode),
                new KeyValuePair<string, string>("redirect_uri", redirectUri),
                new KeyValuePair<string, string>("client_id", clientId),
                new KeyValuePair<string, string>("client_secret", clientSecret),
                new KeyValuePair<string, string>("code_verifier", codeVerifier)
            });

            var tokenResponse = "";
            using (var client = new HttpClient())
            {
                var response = await client.PostAsync(tokenEndpoint, content);
                var json = Newtonsoft.Json.JsonConvert.DeserializeObject<dynamic>(await response.Content.ReadAsStringAsync());
                tokenResponse = json.access_token;
            }
            return tokenResponse;
        }

        /// <summary>
        /// The order matters: CodeVerifier is stored before the browser opens, because the code
        /// that comes back from the redirect can only be redeemed with it. The URL is passed as the
        /// command-line argument to the executable path that GetChromePath returns.
        /// </summary>
        public void StartOAuthWorkflow()
        {
            CodeVerifier = GenerateCodeVerifier();
            var codeChallenge = GenerateCodeChallenge(CodeVerifier);
            var authorizationRequestUrl = this.GetAuthorizationRequestUrl(codeChallenge, CodeVerifier);
            Process.Start(this.chromePathFinderAdapter.GetChromePath(), authorizationRequestUrl);
        }

        /// <summary>
        /// Returns true only when the prompt succeeds and LogonUser accepts the entered
        /// credentials. Every other path, including an exception, sets Error and returns false.
        /// </summary>
        public bool StartWindowsAuthWorkflow()
        {
            IntPtr outCredBuffer = IntPtr.Zero;
            uint authPackage = 0;
            uint outCredSize;
            bool save = false;

            try
            {
                CREDUI_INFO credUI = new CREDUI_INFO();
                // CredUI reads cbSize to know the size of the structure, so it must be the
                // marshalled size rather than a managed size.
                credUI.cbSize = Marshal.SizeOf(typeof(CREDUI_INFO));
                credUI.hwndParent = IntPtr.Zero;
                credUI.pszMessageText = "Enter your credentials";
                credUI.pszCaptionText = "Authentication";
                credUI.hbmBanner = IntPtr.Zero;
                // No input credential buffer is passed in. The auth package, output buffer and its
                // size come back through the ref and out arguments, and save is only passed
                // through.
                int result = CredUIPromptForWindowsCredentials(ref credUI, 0, ref authPackage, IntPtr.Zero, 0,
                   out outCredBuffer, out outCredSize, ref save, CREDUIWIN_AUTHPACKAGE_ONLY);

                // Zero means the user confirmed the dialog; any other code, cancelling included,
                // falls through to the prompt-failure message.
                if (result == 0)
                {
                    var usernameBuf = new StringBuilder(CREDUI_MAX_USERNAME_LENGTH);
                    var passwordBuf = new StringBuilder(CREDUI_MAX_PASSWORD_LENGTH);
                    var domainBuf = new StringBuilder(CREDUI_MAX_USERNAME_LENGTH);

                    int maxUserName = CREDUI_MAX_USERNAME_LENGTH;
                    int maxDomain = CREDUI_MAX_USERNAME_LENGTH;
                    int maxPassword = CREDUI_MAX_PASSWORD_LENGTH;
                    CredUnPackAuthenticationBuffer(CREDUI_GENERIC, outCredBuffer, outCredSize, usernameBuf, ref maxUserName, domainBuf, ref maxDomain, passwordBuf, ref maxPassword);

                    IntPtr token;
                    // A name typed as DOMAIN\name is split so LogonUser gets domain and user
                    // separately. With no backslash or more than one, the whole name is kept
                    // together with whatever domain the buffer returned.
                    string[] windowsAccount = usernameBuf.ToString().Split('\\');
                    string username = usernameBuf.ToString();
                    string domain = domainBuf.ToString();
                    if (windowsAccount != null && windowsAccount.Length == 2)
                    {
                        domain = windowsAccount[0];
                        username = windowsAccount[1];
                    }

                    bool ok = LogonUser(username, domain, passwordBuf.ToString(), 2, 0, out token);
                    if (ok == true)
                    {
                        // The token is only needed to show that the logon worked, so its handle is
                        // closed at once.
                        CloseHandle(token);
                        return true;
                    }
                    this.Error = "Authentication failed. Invalid username or password";
                    return false;
                }

                this.Error = "Failed to prompt for windows credentials.";
                return false;
            }
            catch (Exception ex)
            {
                this.Error = $"Exception authenticating windows account. {ex.Message}";
            }
            finally
            {
                // Runs on every path. If the prompt never allocated a buffer, outCredBuffer is
                // still IntPtr.Zero, and freeing zero does nothing.
                Marshal.FreeCoTaskMem(outCredBuffer);
            }
            return false;
        }
	}
}
