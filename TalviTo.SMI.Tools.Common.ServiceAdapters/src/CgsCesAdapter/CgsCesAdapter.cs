/*
 * Wraps HTTP calls to the service found under the "CGS" settings key and authorizes each one with
 * a bearer token issued for the "Application" settings entry. The constructor fixes the DTA and
 * CES API versions once and uses them to fill the endpoint templates from cosMxServiceAPIAdapter.
 * Read methods return deserialized data on 200 OK; on any other result or exception they set Error
 * and return null. Configuration writes set Error and rethrow, and RegisterAtoMx and
 * SyncSerialNumber turn that into false. Every call shares one HttpClient and reassigns its
 * default Authorization header just before sending.
 */
using Microsoft.Extensions.Options;
using TalviTo.SMI.Common.Settings;
using TalviTo.SMI.Tools.Common.APIVersion;
using TalviTo.SMI.Tools.Common.ServiceAdapters.AuthClientAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Helpers;
using TalviTo.SMI.Tools.Common.ServiceClients.Models.DTAInstrumentConfigClient;
using CGSInstrumentConfiguration = TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService.CGSInstrumentConfiguration;
using TalviTo.SMI.Tools.Common.ServiceClients.Models.FlowCellService;
using TalviTo.SMI.Tools.Common.ServiceClients.Models.MorphologyKitService;
using TalviTo.SMI.Tools.Common.ServiceClients.Models.ProbeKitService;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.CgsCesAdapter
{
    public class CgsCesAdapter : ICgsCesAdapter
    {
        private HttpClient _httpClientCGS;
        private SMIWindowsService _cgsService;
        /// <summary>
        /// The _ads service.
        /// </summary>
        private SMIWindowsService _adsService;
        /// <summary>
        /// Holds the message of the latest failure; methods overwrite it on failure but never clear
        /// it on success, so an old message can remain after a later call succeeds.
        /// </summary>
        public string Error { get; set; }
        private readonly ICosMxServiceAPI cosMxServiceAPI;
        private readonly ICosMxServiceAPIAdapter cosMxServiceAPIAdapter;
        private readonly IAuthClientAdapter oidcClientAdapter;
        private readonly IVersionSettingsManagement versionSettingsManagement;

        /// <summary>
        /// Both versions are resolved once in the constructor and reused for the adapter's
        /// lifetime; dtaApiVersion fills the configuration URLs and cesApiVersion the kit and owner
        /// URLs.
        /// </summary>
        private string dtaApiVersion;
        private string cesApiVersion;
        /// <summary>
        /// Injected services are assigned first because the version lookups below read
        /// cosMxServiceAPI; the constructor then waits synchronously for the initial access token.
        /// </summary>
        public CgsCesAdapter(IOptions<SMIServicesSettings> smiServiceSettings,
                             ICosMxServiceAPI cosMxServiceAPI,
                             ICosMxServiceAPIAdapter cosMxServiceAPIAdapter,
                             IAuthClientAdapter oidcClientAdapter,
                             IVersionSettingsManagement versionSettingsManagement)
        {
            this.cosMxServiceAPI = cosMxServiceAPI;
            this.cosMxServiceAPIAdapter = cosMxServiceAPIAdapter;
            this.oidcClientAdapter = oidcClientAdapter;
            this.versionSettingsManagement = versionSettingsManagement;

            var cosmxVersion = GetCosMxVersion();
            dtaApiVersion = this.cosMxServiceAPI.GetDtaAPIVersion();
            cesApiVersion = this.cosMxServiceAPI.GetCesAPIVersion(cosmxVersion);
            _cgsService = smiServiceSettings.Value.Services.FirstOrDefault(s => s.Key == "CGS").Value;
            _adsService = smiServiceSettings.Value.Services.FirstOrDefault(s => s.Key == "Application").Value;

            var tokenADS = this.oidcClientAdapter.GetAccessToken(_adsService).Result;
            // The client returned here carries the initial token, but every request method
            // replaces the Authorization header before sending.
            _httpClientCGS = this.oidcClientAdapter.SetBearerToken(_cgsService, tokenADS);
        }

        private string GetCosMxVersion()
        {
            var cosMxVersion = "0.0.0.0";
            var currentVersion = new VersionSettingsManagement().Read();

            if (currentVersion != null)
                cosMxVersion = currentVersion.Version;

            return cosMxVersion;
        }

        /// <summary>
        /// CGSs the ces cosmx probe kit async.
        /// </summary>
        /// <returns>A Task.</returns>
        public async Task<List<ProbeKit>> CgsCesCosmxProbeKitAsync()
        {
            try
            {
                // A new token is requested on every call, so the token stored at construction is
                // never the one sent here.
                var tokenADS = oidcClientAdapter.GetAccessToken(_adsService).Result;
                // string.Format fills the template's {0} placeholder with the CES API version.
                var getProbeKitUrl = string.Format(cosMxServiceAPIAdapter.GetCesCosmxProbeKitUrl, cesApiVersion);
                _httpClientCGS.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", tokenADS);

                HttpResponseMessage response = _httpClientCGS.GetAsync(getProbeKitUrl).Result;
                // Only status 200 counts as success; any other code, including other 2xx codes
                // such as 204, falls through to the error message and a null result.
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                    return JsonHelpers.DeserializeResponse<List<ProbeKit>>(response);

                Error = "Failed to get AtoMx probe kits";
            }
            catch (Exception ex)
            {
                // This catch also receives token, network and deserialization failures; because
                // .Result wraps them in an AggregateException, ex.Message is the aggregate's
                // message rather than the inner one.
                Error = $"{_cgsService.Name} is not running, cannot request AtoMx probe kits. {ex.Message}";
            }

            // Null is the only failure signal to callers, who must read Error for the reason.
            return null;
        }

        /// <summary>
        /// CGSs the ces cosmx morphology kit async.
        /// </summary>
        /// <returns>A Task.</returns>
        public async Task<List<MorphologyKit>> CgsCesCosmxMorphologyKitAsync()
        {
            // Same token, URL and status handling as the probe kit request, against the morphology
            // kit template.
            try
            {
                var tokenADS = oidcClientAdapter.GetAccessToken(_adsService).Result;
                var getMorphologyKitUrl = string.Format(cosMxServiceAPIAdapter.GetCesCosmxMorphologyKitUrl, cesApiVersion);
                _httpClientCGS.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", tokenADS);

                HttpResponseMessage response = _httpClientCGS.GetAsync(getMorphologyKitUrl).Result;

                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                    return JsonHelpers.DeserializeResponse<List<MorphologyKit>>(response);

                Error = "Failed to get AtoMx morphology kits";
            }
            catch (Exception ex)
            {
                Error = $"{_cgsService.Name} is not running, cannot request AtoMx morphology kits. {ex.Message}";
            }

            return null;
        }

        /// <summary>
        /// CGSs the ces cosmx flow cell owners async.
        /// </summary>
        /// <returns>A Task.</returns>
        public async Task<List<FlowcellOwner>> CgsCesCosmxFlowCellOwnersAsync()
        {
            try
            {
                var accessToken = oidcClientAdapter.GetAccessToken(_adsService).Result;
                // The owners URL also uses the CES API version rather than the DTA one.
                var getCosmxOwnersUrl = string.Format(cosMxServiceAPIAdapter.GetCesCosmxOwnersUrl, cesApiVersion);
                _httpClientCGS.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
                HttpResponseMessage response = _httpClientCGS.GetAsync(getCosmxOwnersUrl).Result;

                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                    return JsonHelpers.DeserializeResponse<List<FlowcellOwner>>(response);

                Error = "Failed to get AtoMx owners";
            }
            catch (Exception ex)
            {
                Error = $"{_cgsService.Name} is not running, cannot request AtoMx owners. {ex.Message}";
            }

            return null;
        }

        /// <summary>
        /// Cgs the Configuration atomx config async.
        /// </summary>
        /// <returns>A Task.</returns>
        public async Task CgsConfigurationAtomxConfigAsync(string access_token)
        {
            // Uses the token passed in by the caller rather than fetching one, and ignores the
            // response body; EnsureSuccessStatusCode throws HttpRequestException for any non-2xx
            // status.
            try
            {

                var getAtomxConfigurationUrl = string.Format(cosMxServiceAPIAdapter.GetCgsConfigurationAtomxConfigUrl, dtaApiVersion);
                _httpClientCGS.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", access_token);
                HttpResponseMessage response = _httpClientCGS.GetAsync(getAtomxConfigurationUrl).Result;
                response.EnsureSuccessStatusCode();
            }
            catch (Exception ex)
            {
                Error = $"{_cgsService.Name} is not running, cannot request AtoMx partial configuration. {ex.Message}";
                // Rethrowing keeps the original stack trace and lets RegisterAtoMx catch the
                // failure after Error has been set here.
                throw;
            }
        }

        /// <summary>
        /// Cgs the Configuration instrument config async.
        /// </summary>
        /// <returns>A Task.</returns>
        public async Task CgsConfigurationInstrumentConfigAsync(CGSInstrumentConfiguration payload, string access_token)
        {
            try
            {

                // The serialized payload is posted to the instrument-configuration template filled
                // with the DTA API version.
                var getAtomxConfigurationUrl = string.Format(cosMxServiceAPIAdapter.GetCgsConfigurationInstrumentConfigUrl, dtaApiVersion);
                _httpClientCGS.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", access_token);

                StringContent stringContent = JsonHelpers.Serialize(payload);
                HttpResponseMessage response = _httpClientCGS.PostAsync(getAtomxConfigurationUrl, stringContent).Result;
                response.EnsureSuccessStatusCode();
            }
            catch (Exception ex)
            {
                Error = $"{_cgsService.Name} is not running, cannot request AtoMx partial configuration. {ex.Message}";
                throw;
            }
        }


        /// <summary>
        /// Cgs the Configuration dta configuration async.
        /// </summary>
        /// <returns>A Task.</returns>
        public async Task<PartialInstrumentConfiguration> CgsConfigurationDtaConfigurationAsync()
        {
            try
            {
                var tokenADS = oidcClientAdapter.GetAccessToken(_adsService).Result;
                // Configuration reads use the DTA API version; a non-200 reply yields null with
                // Error set.
                var getDtadConfigurationUrl = string.Format(cosMxServiceAPIAdapter.GetCgsConfigurationDtaConfigurationUrl, dtaApiVersion);
                _httpClientCGS.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", tokenADS);
                HttpResponseMessage response = _httpClientCGS.GetAsync(getDtadConfigurationUrl).Result;

                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                    return JsonHelpers.DeserializeResponse<PartialInstrumentConfiguration>(response);

                Error = "Failed to get AtoMx partial configuration";
            }
            catch (Exception ex)
            {
                Error = $"{_cgsService.Name} is not running, cannot request AtoMx partial configuration. {ex.Message}";
            }

            return null;
        }

        /// <summary>
        /// Cgs the Configuration dta full configuration async.
        /// </summary>
        /// <returns>A Task.</returns>
        public async Task<DTAInstrumentConfiguration> CgsConfigurationDtaFullConfigurationAsync()
        {
            try
            {
                var tokenADS = oidcClientAdapter.GetAccessToken(_adsService).Result;
                // Same flow as the partial configuration read, but it deserializes into the full
                // DTAInstrumentConfiguration type.
                var getDtadConfigurationUrl = string.Format(cosMxServiceAPIAdapter.GetCgsConfigurationDtaFullConfigurationUrl, dtaApiVersion);
                _httpClientCGS.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", tokenADS);
                HttpResponseMessage response = _httpClientCGS.GetAsync(getDtadConfigurationUrl).Result;

                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                    return JsonHelpers.DeserializeResponse<DTAInstrumentConfiguration>(response);

                Error = "Failed to get AtoMx full configuration";
            }
            catch (Exception ex)
            {
                Error = $"{_cgsService.Name} is not running, cannot request AtoMx full configuration. {ex.Message}";
            }

            return null;
        }

        /// <summary>
        /// Performs registration on new AtoMx instrument using the instrument config endpoint.
        /// </summary>
        /// <returns>True if the registration operation is successful of false instead.</returns>
        public async Task<bool> RegisterAtoMx(string serialNumber, string access_token)
        {
            try
            {
                // Registration sends a fixed configuration in which only the serial number and the
                // software version reported by cosMxServiceAPI vary between calls.
                var cgsConfiguration = new CGSInstrumentConfiguration
                {
                    DeviceSerialNumber = serialNumber,
                    DeviceSoftwareVersion = cosMxServiceAPI.GetCosMxVersion(),
                    DeviceType = "CosMx",
                    NumberOfRetries = 3,
                    MaxBandwidthMb = 10000,
                    ControlCenterApiUrl = "https://localhost:5401",
                    PurgeThresholdInDay = 30,
                    SecondsBetweenHeartbeats = 45,
                    PurgeLogFilesThresholdInDay = 30,
                    SqlitePurgeTablesTime = "23:00",
                    MultipartBandWidth = 250,
                    Multipartnumber = 20
                };

                // The instrument configuration is posted before the AtoMx configuration is
                // requested; if the post throws, the second call never runs.
                await CgsConfigurationInstrumentConfigAsync(cgsConfiguration, access_token);
                await CgsConfigurationAtomxConfigAsync(access_token);

                return true;
            }
            catch (Exception ex)
            {
                // Replaces the descriptive message set by the inner method's catch with the raw
                // exception message, so for an HTTP failure Error ends up holding only the
                // HttpRequestException text.
                Error = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Performs the instrument config api call to sync the serial number.
        /// </summary>
        /// <returns>True if the registration operation is successful of false instead.</returns>
        public async Task<bool> SyncSerialNumber(string serialNumber)
        {
            try
            {
                // Unlike RegisterAtoMx, this method obtains its own token and only posts the
                // instrument configuration, without requesting the AtoMx configuration afterwards.
                var access_token = oidcClientAdapter.GetAccessToken(_adsService).Result;
                // The payload matches the one in RegisterAtoMx field for field, so both methods
                // send identical settings for the same serial number.
                var cgsConfiguration = new CGSInstrumentConfiguration
                {
                    DeviceSerialNumber = serialNumber,
                    DeviceSoftwareVersion = cosMxServiceAPI.GetCosMxVersion(),
                    DeviceType = "CosMx",
                    NumberOfRetries = 3,
                    MaxBandwidthMb = 10000,
                    ControlCenterApiUrl = "https://localhost:5401",
                    PurgeThresholdInDay = 30,
                    SecondsBetweenHeartbeats = 45,
                    PurgeLogFilesThresholdInDay = 30,
                    SqlitePurgeTablesTime = "23:00",
                    MultipartBandWidth = 250,
                    Multipartnumber = 20
                };

                await CgsConfigurationInstrumentConfigAsync(cgsConfiguration, access_token);

                return true;
            }
            catch (Exception ex)
            {
                // As in RegisterAtoMx, a failed post leaves Error holding the raw exception
                // message and the method reports false instead of throwing.
                Error = ex.Message;
                return false;
            }
        }
    }
}
