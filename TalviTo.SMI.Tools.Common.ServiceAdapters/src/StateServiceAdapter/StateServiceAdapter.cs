using Microsoft.Extensions.Options;
using TalviTo.SMI.Tools.Common.APIVersion;
using TalviTo.SMI.Tools.Common.ServiceAdapters.AuthClientAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration;
using TalviTo.SMI.Tools.Common.ServiceAdapters.DatabaseAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Events;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Helpers;
using TalviTo.SMI.Tools.Common.ServiceAdapters.WindowsServiceAdapter;
using TalviTo.SMI.Tools.Common.ServiceClients.AppState;
using TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using File = TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService.File;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.StateServiceAdapter
{
    /// <summary>
    /// Adapter over the application and hardware services. It keeps one HTTP client per service and
    /// reports failures through Error and StateServiceEvent instead of throwing. Most methods
    /// return null or false on failure and leave the reason in Error.
    /// </summary>
    public class StateServiceAdapter : IStateServiceAdapter
    {
        private string UnknownAppState = "Unknown";
        private HttpClient _httpClientADS;
        private HttpClient _httpClientHDS;
        private SMIWindowsService _adsService;
        private SMIWindowsService _hdsService;
        private readonly ICosMxServiceAPIAdapter cosMxServiceAPIAdapter;
        private readonly IAuthClientAdapter authClientAdapter;
        private readonly IAppStateEnumVersion appStateEnumVersion;
        private readonly ICosMxServiceAPI cosMxServiceAPI;
        private SMIServicesSettings smiServiceSettings;
        private readonly ConnectionSettings connectionSettings;
        private readonly IDatabaseAdapter databaseAdapter;
        private readonly IWindowsServiceAdapter windowsServiceAdapter;

        public StateServiceAdapter(IOptions<ConnectionSettings> connectionSettings,
                               IOptions<SMIServicesSettings> smiServiceSettings,
                               ICosMxServiceAPIAdapter cosMxServiceAPIAdapter,
                               IAuthClientAdapter authClientAdapter,
                               IAppStateEnumVersion appStateEnumVersion,
                               ICosMxServiceAPI cosMxServiceAPI,
                               IDatabaseAdapter databaseAdapter,
                               IWindowsServiceAdapter windowsServiceAdapter)
        {

            this.connectionSettings = connectionSettings.Value;
            this.cosMxServiceAPIAdapter = cosMxServiceAPIAdapter;
            this.authClientAdapter = authClientAdapter;
            this.appStateEnumVersion = appStateEnumVersion;
            this.cosMxServiceAPI = cosMxServiceAPI;
            this.smiServiceSettings = smiServiceSettings.Value;
            this.databaseAdapter = databaseAdapter;
            this.windowsServiceAdapter = windowsServiceAdapter;

            // The services are looked up by the keys "Application" and "Hardware". If a key is
            // absent, FirstOrDefault yields a default pair and the field is null.
            _adsService = smiServiceSettings.Value.Services.FirstOrDefault(s => s.Key == "Application").Value;
            _hdsService = smiServiceSettings.Value.Services.FirstOrDefault(s => s.Key == "Hardware").Value;
            this.StateServiceEvent = new StateServiceEvent();
            // The constructor fetches a token synchronously. Construction therefore blocks on the
            // auth service, and any failure there surfaces as an exception from the constructor.
            this.SetBearerToken();
        }

        /// <summary>
        /// Builds an error text from a response. Only a 400 body is parsed. The first detail
        /// message wins over the top-level message, and any other status returns defaultError
        /// unchanged.
        /// </summary>
        public async Task<string> GetHttpResponseError(HttpResponseMessage httpResponse, string defaultError)
        {
            string error = defaultError;
            try
            {
                if (httpResponse.StatusCode == HttpStatusCode.BadRequest)
                {
                    string content = await httpResponse.Content.ReadAsStringAsync();
                    ApiServiceErrorResponse details = Newtonsoft.Json.JsonConvert.DeserializeObject<ApiServiceErrorResponse>(content);
                    if (details != null && details.Error != null)
                    {
                        error = details.Error.Message;
                        if (details.Error.Details != null && details.Error.Details.Count > 0)
                        {
                            error = details.Error.Details.First().Message;
                        }
                    }
                }
                return error;
            }
            catch (Exception ex)
            {
                error = ex.Message;
                return null;
            }
        }

        public void SetBearerToken()
        {
             // One token, obtained for the application service, is installed on both the
             // application and hardware clients.
             string token = authClientAdapter.GetAccessToken(_adsService).Result;
            _httpClientADS = this.authClientAdapter.SetBearerToken(_adsService, token);
            _httpClientHDS = this.authClientAdapter.SetBearerToken(_hdsService, token); 
        }

        /// <summary>
        /// Wraps a message and level into a work state and publishes it through StateServiceEvent.
        /// </summary>
        public void TriggerEvent(string msg, SMI.Common.ServiceAdapters.Models.LogEventType logEventType)
        {
            var workState = new SMI.Common.ServiceAdapters.Models.DoWorkState
            {
                LogEventType = logEventType,
                Message = msg
            };

            StateServiceEvent.TriggerEvent(workState);
        }

        /// <summary>
        /// Forces the application state by writing it to the instrument table, then restarts the
        /// application service unless it is marked as assumed running. Progress and failures are
        /// published as events.
        /// </summary>
        public async Task<bool> ForceStateChange(int destinationState)
        {
            var workState = new SMI.Common.ServiceAdapters.Models.DoWorkState { LogEventType = SMI.Common.ServiceAdapters.Models.LogEventType.Debug };
            workState.Message = "Correcting state by forcing enter idle request";

            StateServiceEvent.TriggerEvent(workState);

            // The instrument table is written first. The application service is restarted only
            // after that write succeeds. On failure the database adapter's error is published and
            // nothing is restarted.
            if(!await databaseAdapter.UpdateInstrumentAppState(connectionSettings.PostgresConnection, destinationState))
            {
                workState.LogEventType = SMI.Common.ServiceAdapters.Models.LogEventType.Error;
                workState.Message = databaseAdapter.Error;
                StateServiceEvent.TriggerEvent(workState);
                return false;
            }

            workState.LogEventType = SMI.Common.ServiceAdapters.Models.LogEventType.Debug;
            workState.Message = "Corrected state by updating instrument table application state";
            StateServiceEvent.TriggerEvent(workState);

            // When AssumeRunning is set, the Windows service is left untouched and only the table
            // write applies.
            if (!_adsService.AssumeRunning)
            {
                workState.LogEventType = SMI.Common.ServiceAdapters.Models.LogEventType.Debug;
                workState.Message = "Restarting application service";

                StateServiceEvent.TriggerEvent(workState);
                windowsServiceAdapter.RestartService(_adsService.WindowsServiceName);
            }
            return true;
        }

        public string Error { get; set; }

        public StateServiceEvent StateServiceEvent { get; set; }

        /// <summary>
        /// Returns true only when no run is active and the application state maps to idle. When
        /// asked, it also requires the hardware to be idle or shut down. On false, Error holds the
        /// reason.
        /// </summary>
        public async Task<bool> IsCosMxIdle(bool checkHardwareIdleState = false)
        {
            var workState = new SMI.Common.ServiceAdapters.Models.DoWorkState { LogEventType = SMI.Common.ServiceAdapters.Models.LogEventType.Debug };
            workState.Message = "Checking that CosMx is Idle";

            StateServiceEvent.TriggerEvent(workState);

            RunState runstate = await GetRunState();
            if (runstate != null)
            {
                if (runstate.ActiveRun != null && runstate.ActiveRun.Active)
                {
                    Error = $"There is an active run in progress.";
                    return false;
                }

                // The state string is mapped through the version-specific enum and compared by
                // value, so idle is recognised under whatever name the running version uses.
                if (appStateEnumVersion.GetValueFromString(runstate.AppState) != appStateEnumVersion.GetIdle())
                {
                    Error = $"Application service is not idle ({runstate.AppState}).";
                    return false;
                }
                workState.Message = $"Application service is {runstate.AppState}";
                StateServiceEvent.TriggerEvent(workState);
            }
            else
            {
                // A null run state returns false. Error keeps the reason set by GetRunState.
                return false;
            }

            if (checkHardwareIdleState)
            {
                HardwareState hwstate = await GetHardwareState();
                if (hwstate != null)
                {
                    // This check accepts Idle or Shutdown for the hardware. EnsureServiceIdle
                    // accepts only Idle.
                    if (hwstate.HardwareStatus != HardwareStatus.Idle && hwstate.HardwareStatus != HardwareStatus.Shutdown)
                    {
                        Error = $"Hardware service is not idle or shutdown, it is {hwstate.HardwareStatus}.";
                        return false;
                    }
                    workState.Message = $"Hardware service is {hwstate.HardwareStatus}";
                    StateServiceEvent.TriggerEvent(workState);
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Polls the named service until it reports idle or the attempts run out, then returns
        /// false with Error set. Only names "Application" and "Hardware" are polled; any other
        /// name returns true at once.
        /// </summary>
        public async Task<bool> EnsureServiceIdle(SMIWindowsService smiService)
        {
            try
            {
                if (smiService.Name == "Application")
                {
                    string msg = "Checking " + smiService.Name + " service idle";
                    TriggerEvent(msg, SMI.Common.ServiceAdapters.Models.LogEventType.Debug);
                    int attempts = 0;
                    // For example, 10 attempts with a 2 second delay wait about 20 seconds plus
                    // request time before giving up.
                    while (attempts < smiServiceSettings.WaitForServiceIdleAttempts)
                    {
                        var state = await GetRunState();
                        string appState = string.Empty;

                        // A missing run state is treated as "Unknown", so the enum lookup still
                        // gets a string. The published message then carries the Error text from
                        // GetRunState.
                        if (state == null)
                        {
                            appState = UnknownAppState;
                        }
                        else
                        {
                            appState = state.AppState;
                        }

                        if (appStateEnumVersion.GetValueFromString(appState) == appStateEnumVersion.GetIdle())
                        {
                            msg = smiService.Name + " service is running, healthy, and idle";
                            TriggerEvent(msg, SMI.Common.ServiceAdapters.Models.LogEventType.Success);
                            break;
                        }
                        
                        msg = smiService.Name + " service state is not idle (" + appState + ").";
                        if (state == null)
                        {
                            msg = msg + " " + Error;
                        }
                        TriggerEvent(msg, SMI.Common.ServiceAdapters.Models.LogEventType.Debug);
                        Error = smiService.Name + " service is not idle (" + appState + ").";

                        await Task.Delay(smiServiceSettings.WaitForServiceIdleDelay);
                        attempts++;
                    }

                    if (attempts > 0 && attempts == smiServiceSettings.WaitForServiceIdleAttempts)
                    {
                        return false;
                    }
                }
                else if (smiService.Name == "Hardware")
                {
                    TriggerEvent("Checking " + smiService.Name + " service idle", SMI.Common.ServiceAdapters.Models.LogEventType.Debug);
                    int attempts = 0;
                    while (attempts < smiServiceSettings.WaitForServiceIdleAttempts)
                    {
                        HardwareState state = await GetHardwareState();
                        
                        // None stands in when the hardware state cannot be read, so an unreadable
                        // state counts as not idle and polling continues.
                        HardwareStatus hardwareState = HardwareStatus.None;
                        if (state != null)
                        {
                            hardwareState = state.HardwareStatus;
                        }
                        if (hardwareState == HardwareStatus.Idle)
                        {
                            TriggerEvent(smiService.Name + " service is running, healthy, and idle", SMI.Common.ServiceAdapters.Models.LogEventType.Success);
                            break;
                        }
                        TriggerEvent($"{smiService.Name} service state is not idle ({hardwareState})", SMI.Common.ServiceAdapters.Models.LogEventType.Debug);
                        Error = $"{smiService.Name} service is not idle ({hardwareState}).";
                        await Task.Delay(smiServiceSettings.WaitForServiceIdleDelay);
                        attempts++;
                    }

                    if (attempts > 0 && attempts == smiServiceSettings.WaitForServiceIdleAttempts)
                    {
                        return false;
                    }
                }
                return true;
            }

            catch (Exception ex)
            {
                Error = "Exception ensuring " + smiService.Name + " health. " + ex.Message;
                return false;
            }
        }

        public async Task<ScrubStaleRunsResult> ScrubStaleRuns()
        {
            try
            {
                string cosMxVersion = cosMxServiceAPI.GetCosMxVersion();
                CosMxAPIVersion cosMxApiVersion = cosMxServiceAPI.GetCosMxAPIVersion(cosMxVersion);
                // The scrub endpoint exists only from this API version onward. The comparison
                // relies on the enum's ordering.
                if (cosMxApiVersion < CosMxAPIVersion.v6x1x201150)
                {
                    return new ScrubStaleRunsResult { Result = false, Error = "Scrub stale runs API not supported for CosMx version " + cosMxVersion };
                }

                var state = await GetRunState();
                string appState = string.Empty;
                if (state == null)
                {
                    appState = UnknownAppState;
                }
                else
                {
                    appState = state.AppState;
                }

                int appStateValue = appStateEnumVersion.GetValueFromString(appState);
                int idleValue = appStateEnumVersion.GetIdle();
                // Scrubbing is refused unless the application is idle. An unreadable state counts
                // as "Unknown", which is not idle.
                if (appStateValue != idleValue)
                {
                    return new ScrubStaleRunsResult { Result = false, Error = "Scrub stale runs cannot be called when instrument not idle. " + appState };
                }
                string uri = cosMxServiceAPIAdapter.ScrubStaleRunsUrl;
                return JsonHelpers.DeserializeResponse<ScrubStaleRunsResult>(_httpClientADS.PostAsync(uri, null).Result);
            }
            catch (Exception ex)
            {
                Error = _adsService.Name + " is not running, cannot request scrub stale runs. " + ex.Message;
                return null;
            }
        }

        public async Task<Run> UpdateRun(Run run)
        {
            try
            {
                var payload = JsonHelpers.Serialize(run);
                // The run id fills the first placeholder of the update URL template.
                string uri = string.Format(cosMxServiceAPIAdapter.UpdateRunByIdUrl, run.RunId);

                return JsonHelpers.DeserializeResponse<Run>(_httpClientADS.PutAsync(uri, payload).Result);
            }
            catch (Exception ex)
            {
                Error = _adsService.Name + " is not running, cannot request run update. " + ex.Message;
                return null;
            }
        }

        public async Task<List<Run>> GetRuns()
        {
            try
            {
                string uri = cosMxServiceAPIAdapter.GetRunsUrl;
                return JsonHelpers.DeserializeResponse<List<Run>>(_httpClientADS.GetAsync(uri).Result);
            }
            catch (Exception ex)
            {
                Error = _adsService.Name + " is not running, cannot request runs. " + ex.Message;
                return null;
            }
        }

        public async Task<RunStartState> GetRunStartState()
        {
            try
            {
                string uri = cosMxServiceAPIAdapter.GetRunStartStateUrl;
                if (String.IsNullOrEmpty(uri))
                {
                    Error = "GetRunStartState query not supported in " + cosMxServiceAPI.GetCosMxVersion();
                    return null;
                }
                var response = _httpClientADS.GetAsync(uri).Result;
                // Only 200 yields a value. Other statuses return null with a generic Error.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    return JsonHelpers.DeserializeResponse<RunStartState>(response);
                }
                Error = "Failed to get run start state";
                return null;
            }
            catch (Exception ex)
            {
                Error = _adsService.Name + " is not running, cannot request active run. " + ex.Message;
                return null;
            }
        }

        public async Task<RunState> GetRunState()
        {
            try
            {
                // The token is refreshed on every run state read. Most state checks call this
                // method first, so both clients carry a new token before the idle, scrub, cancel
                // and clear requests are sent.
                SetBearerToken();
                string uri = cosMxServiceAPIAdapter.GetRunStateUrl;
                var response = _httpClientADS.GetAsync(uri).Result;
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    return JsonHelpers.DeserializeResponse<RunState>(response);
                }
                Error = $"Failed to get run state ({response.StatusCode}).";
                if(response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    Error += " Identity service is not running.";
                }
                return null;
            }
            catch (Exception ex)
            {
                Error = _adsService.Name + " is not running, cannot request active run.";
                return null;
            }
        }

        public async Task<Run> GetRunById(Guid id)
        {
            try
            {
                // A non-200 status returns null with a generic Error and no status code.
                string uri = string.Format(cosMxServiceAPIAdapter.GetRunByIdUrl, id);
                var response = _httpClientADS.GetAsync(uri).Result;
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    return JsonHelpers.DeserializeResponse<Run>(response);
                }
                Error = "Failed to get run by id";
                return null;
            }
            catch (Exception ex)
            {
                Error = _adsService.Name + " is not running, cannot request run. " + ex.Message;
                return null;
            }
        }

        public async Task<FlowCell> GetFlowCellById(Guid id)
        {
            try
            {
                string uri = string.Format(cosMxServiceAPIAdapter.GetFlowCellByIdUrl, id);
                var response = _httpClientADS.GetAsync(uri).Result;
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    return JsonHelpers.DeserializeResponse<FlowCell>(response);
                }
                Error = "Failed to get flow cell by id";
                return null;
            }
            catch (Exception ex)
            {
                Error = _adsService.Name + " is not running, cannot request flowcell. " + ex.Message;
                return null;
            }
        }
        public async Task<List<File>> GetFilesByFlowcellIdAndType(Guid flowCellId, FileTypeEnums fileType)
        {
            try
            {
                // The flowcell id and file type fill the first two placeholders. The enum is
                // formatted by its name.
                string uri = string.Format(cosMxServiceAPIAdapter.GetFilesByFlowcellIdAndTypeUrl, flowCellId, fileType);
                return JsonHelpers.DeserializeResponse<List<File>>(_httpClientADS.GetAsync(uri).Result);
            }
            catch (Exception ex)
            {
                Error = _adsService.Name + " is not running, cannot request flowcell files. " + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Cancels run setup. Older API versions in setup or processing are forced to idle instead
        /// of calling the endpoint.
        /// </summary>
        public async Task<bool> CancelRunSetup()
        {
            try
            {
                string cosMxVersion = cosMxServiceAPI.GetCosMxVersion();
                CosMxAPIVersion cosMxApiVersion = cosMxServiceAPI.GetCosMxAPIVersion(cosMxVersion);
                string runSetupState = appStateEnumVersion.GetValueString(appStateEnumVersion.GetRunSetup());
                string processingRunState = appStateEnumVersion.GetValueString(appStateEnumVersion.GetProcessingRun());
                var state = await GetRunState();
                string appState = string.Empty;
                if (state == null)
                {
                    appState = UnknownAppState;
                }
                else
                {
                    appState = state.AppState;
                }
                if (state.AppState == runSetupState || state.AppState == processingRunState)
                {
                    // On older API versions, a run setup or processing run is left by forcing idle
                    // through the database. This path returns true whatever ForceStateChange
                    // reports.
                    if (cosMxApiVersion < CosMxAPIVersion.v4_0)
                    {
                        // Run Setup Cancel not available until API v4.0
                        // Force enter idle as a work around
                        await ForceStateChange(appStateEnumVersion.GetIdle());
                        return true;
                    }
                }
                
                string token = authClientAdapter.GetAccessToken(_adsService).Result;
                string uri = cosMxServiceAPIAdapter.CancelRunSetupUrl;
                // The header is set on the shared client, so later requests on the application
                // client also carry this token.
                _httpClientADS.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
                var response = _httpClientADS.PostAsync(uri, null).Result;
                // Only 201 Created counts as success. Any other status, including 200, returns
                // false with the status and reason in Error.
                if (response.StatusCode != System.Net.HttpStatusCode.Created)
                {
                    Error = $"Failed to cancel run. Status code {response.StatusCode}, Reason {response.ReasonPhrase}";
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                Error = _adsService.Name + " is not running, cannot request cancel. " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Clears a critical error. Older API versions in run setup are forced to idle instead of
        /// calling the endpoint.
        /// </summary>
        public async Task<bool> ClearCriticalError()
        {
            try
            {
                string cosMxVersion = cosMxServiceAPI.GetCosMxVersion();
                CosMxAPIVersion cosMxApiVersion = cosMxServiceAPI.GetCosMxAPIVersion(cosMxVersion);
                string runSetupState = appStateEnumVersion.GetValueString(appStateEnumVersion.GetRunSetup());
                var state = await GetRunState();
                string appState = string.Empty;
                if (state == null)
                {
                    appState = UnknownAppState;
                }
                else
                {
                    appState = state.AppState;
                }
                if (state.AppState == runSetupState)
                {
                    // On older API versions, only the run setup state takes the forced idle path.
                    // Other states go straight to the endpoint.
                    if (cosMxApiVersion < CosMxAPIVersion.v4_0)
                    {
                        // Clear critical error not available until API v4.0
                        // Force enter idle as a work around
                        await ForceStateChange(appStateEnumVersion.GetIdle());
                        return true;
                    }
                }

                string token = authClientAdapter.GetAccessToken(_adsService).Result;
                string uri = cosMxServiceAPIAdapter.ClearCriticalErrorUrl;
                _httpClientADS.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
                var response = _httpClientADS.PostAsync(uri, null).Result;
                if (response.StatusCode != System.Net.HttpStatusCode.Created)
                {
                    Error = $"Failed to clear critical error. Status code {response.StatusCode}, Reason {response.ReasonPhrase}";
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                Error = _adsService.Name + " is not running, cannot request enter idle. " + ex.Message;
                return false;
            }
        }

        public async Task<bool> BottleRfidReadComplete(BottleState payload)
        {
            try
            {
                string token = authClientAdapter.GetAccessToken(_adsService).Result;
                var content = JsonHelpers.Serialize(payload);
                string uri = cosMxServiceAPIAdapter.BottleRfidReadCompleteUrl;
                _httpClientADS.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
                var response = _httpClientADS.PostAsync(uri, content).Result;
                if (response.StatusCode != System.Net.HttpStatusCode.Created)
                {
                    Error = $"Failed to complete bottle rfid read. Status code {response.StatusCode}, Reason {response.ReasonPhrase}";
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                Error = _adsService.Name + " is not running, cannot request cancel. " + ex.Message;
                return false;
            }
        }

        public async Task<bool> TrayRfidReadComplete(TrayRfidRead payload)
        {
            try
            {
                string token = authClientAdapter.GetAccessToken(_adsService).Result;
                var content = JsonHelpers.Serialize(payload);
                string uri = cosMxServiceAPIAdapter.TrayRfidReadCompleteUrl;
                _httpClientADS.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
                var response = _httpClientADS.PostAsync(uri, content).Result;
                if (response.StatusCode != System.Net.HttpStatusCode.Created)
                {
                    Error = $"Failed to complete tray rfid read. Status code {response.StatusCode}, Reason {response.ReasonPhrase}";
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                Error = _adsService.Name + " is not running, cannot request cancel. " + ex.Message;
                return false;
            }
        }

        public async Task<bool> ScanAutomationComplete(FileTypeEnums fileType)
        {
            try
            {
                string token = authClientAdapter.GetAccessToken(_adsService).Result;
                string uri;
                HttpContent httpContent;
                // Only tissue and preview scans have completion endpoints. The body always reports
                // Success, since this call marks the automation as done.
                if (fileType == FileTypeEnums.TissueScan)
                {
                    uri = cosMxServiceAPIAdapter.TissueFindCompleteUrl;
                    var scanResult = new TissueFindScanSetupAcquireResult()
                    {
                        ResultType = RequestResultType.Success,
                    };
                    httpContent = JsonHelpers.Serialize(scanResult);
                }
                else if (fileType == FileTypeEnums.PreviewScan)
                {
                    uri = cosMxServiceAPIAdapter.PreviewScanCompleteUrl;
                    var scanResult = new PreviewScanResult()
                    {
                        ResultType = RequestResultType.Success,
                    };
                    httpContent = JsonHelpers.Serialize(scanResult);
                }
                else
                {
                    Error = $"{fileType} is not a supported scan file assembly event";
                    return false;
                }

                _httpClientADS.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
                var response = await _httpClientADS.PostAsync(uri, httpContent);
                if (response.StatusCode != System.Net.HttpStatusCode.Created)
                {
                    Error = $"Failed to cancel run. Status code {response.StatusCode}, Reason {response.ReasonPhrase}";
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                Error = _adsService.Name + " is not running, cannot request cancel. " + ex.Message;
                return false;
            }
        }

        public async Task<bool> ScanFileAssemblyEvent(ScanAssemblyCompletePayload payload, FileTypeEnums fileType)
        {
            try
            {
                string token = authClientAdapter.GetAccessToken(_adsService).Result;
                string uri;
                // The file type selects the endpoint. The same payload is sent to either one.
                if (fileType == FileTypeEnums.TissueScan)
                {
                    uri = cosMxServiceAPIAdapter.TissueScanAssemblyEventUrl;
                }
                else if (fileType == FileTypeEnums.PreviewScan)
                {
                    uri = cosMxServiceAPIAdapter.PreviewScanAssemblyEventUrl;
                }
                else
                {
                    Error = $"{fileType} is not a supported scan file assembly event";
                    return false;
                }
                var content = JsonHelpers.Serialize(payload);

                _httpClientADS.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
                var response = await _httpClientADS.PostAsync(uri, content);
                if (response.StatusCode != System.Net.HttpStatusCode.Created)
                {
                    Error = $"Failed to send {fileType} assembly event request. Status code {response.StatusCode}, Reason {response.ReasonPhrase}";
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                Error = _adsService.Name + " is not running, cannot request cancel. " + ex.Message;
                return false;
            }
        }

        public async Task<ScanArea> GetTissueFindScanAreaByFlowcellId(Guid flowCellId)
        {
            try
            {
                // An empty flowcell id is rejected before any request is made.
                if (flowCellId == Guid.Empty)
                {
                    Error = $"Cannot query tissue find scan area for a flowcell with an empty guid.";
                    return null;
                }
                string uri = cosMxServiceAPIAdapter.GetTissueFindScanAreaByFlowcellIdUrl;
                // An empty URL means the running version does not expose this query. The template
                // is checked before it is formatted.
                if (string.IsNullOrEmpty(uri))
                {
                    Error = "GetTissueFindScanAreaByFlowcellId query not supported in " + cosMxServiceAPI.GetCosMxVersion();
                    return null;
                }
                // The URL is a format template with the flowcell id as its first argument.
                uri = string.Format(cosMxServiceAPIAdapter.GetTissueFindScanAreaByFlowcellIdUrl, flowCellId);
                var response = _httpClientADS.GetAsync(uri).Result;
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    return JsonHelpers.DeserializeResponse<ScanArea>(response);
                }
                string defaultError = $"Failed to query tissue find scan area for flowcell {flowCellId}. ({response.StatusCode})";
                // On 400, the service's own error message replaces the default text. For other
                // statuses the default text, including the status code, is kept.
                string responseError = await GetHttpResponseError(response, defaultError);
                Error = responseError;
                return null;
            }
            catch (Exception ex)
            {
                Error = _adsService.Name + " is not running, cannot request flowcell tissue find scan area. " + ex.Message;
                return null;
            }
        }

        public async Task<ScanArea> GetPreviewScanAreaByFlowcellId(Guid flowCellId)
        {
            try
            {
                if (flowCellId == Guid.Empty)
                {
                    Error = $"Cannot query preview scan area for a flowcell with an empty guid.";
                    return null;
                }
                string uri = cosMxServiceAPIAdapter.GetPreviewScanAreaByFlowcellIdUrl;
                if (string.IsNullOrEmpty(uri))
                {
                    Error = "GetPreviewScanAreaByFlowcellIdUrl query not supported in " + cosMxServiceAPI.GetCosMxVersion();
                    return null;
                }
                uri = string.Format(cosMxServiceAPIAdapter.GetPreviewScanAreaByFlowcellIdUrl, flowCellId);
                var response = _httpClientADS.GetAsync(uri).Result;
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    return JsonHelpers.DeserializeResponse<ScanArea>(response);
                }
                string defaultError = $"Failed to query preview scan area for flowcell {flowCellId}. ({response.StatusCode})";
                string responseError = await GetHttpResponseError(response, defaultError);
                Error = responseError;
                return null;
            }
            catch (Exception ex)
            {
                Error = _adsService.Name + " is not running, cannot request flowcell preview scan area. " + ex.Message;
                return null;
            }
        }

        public async Task<HardwareState> GetHardwareState()
        {
            try
            {
                string uri = cosMxServiceAPIAdapter.GetHardwareStateUrl;
                // The hardware state is read through the application service client, not the
                // hardware client.
                var response = _httpClientADS.GetAsync(uri).Result;
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    return JsonHelpers.DeserializeResponse<HardwareState>(response);
                }
                Error = $"Failed to get hardware state ({response.StatusCode}).";
                // A 401 here is reported as the identity service being down, since the token comes
                // from it.
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    Error += " Identity service is not running.";
                }
                return null;
            }
            catch (Exception ex)
            {
                Error = _adsService.Name + " is not running, cannot request hardware state.";
                return null;
            }
        }

        public async Task<Common.ServiceClients.Models.HardwareService.InstrumentState> GetInstrumentState()
        {
            try
            {
                string uri = cosMxServiceAPIAdapter.GetInstrumentStateUrl;
                return JsonHelpers.DeserializeResponse<Common.ServiceClients.Models.HardwareService.InstrumentState>(_httpClientHDS.GetAsync(uri).Result);
            }
            catch (Exception ex)
            {
                Error = _hdsService.Name + " is not running, cannot request instrument state. " + ex.Message;
                return null;
            }
        }

        public async Task<Common.ServiceClients.Models.HardwareService.TrayState> GetTrayState()
        {
            try
            {
                string uri = cosMxServiceAPIAdapter.GetTrayStateUrl;
                return JsonHelpers.DeserializeResponse<Common.ServiceClients.Models.HardwareService.TrayState>(_httpClientHDS.GetAsync(uri).Result);
            }
            catch (Exception ex)
            {
                Error = _hdsService.Name + " is not running, cannot request tray state. " + ex.Message;
                return null;
            }
        }

        public async Task<bool> PostUpperDoorLockState(bool locked)
        {
            try
            {
                HardwareState hardwareState = await GetHardwareState();
                if (hardwareState != null)
                {
                    // A door lock is posted only while the hardware is idle. A non-idle or
                    // unreadable state is thrown, and the catch turns it into Error and an error
                    // event.
                    if (hardwareState.HardwareStatus == HardwareStatus.Idle)
                    {
                        string uri = cosMxServiceAPIAdapter.PostUpperDoorLockStateUrl;
                        // The lock flag is appended as a path segment. A bool formats as "True" or
                        // "False".
                        uri = uri + String.Format(@"/{0}", locked);
                        var response = _httpClientHDS.PostAsync(uri, null).Result;
                        response.EnsureSuccessStatusCode();
                        TriggerEvent($"Post Upper Door lock state {locked} success", SMI.Common.ServiceAdapters.Models.LogEventType.Debug);
                        return true;
                    }
                    else
                    {
                        throw new Exception("Automation is not idle.");
                    }
                }
                else
                {
                    throw new Exception("Automation is not idle.");
                }
            }
            catch (Exception ex)
            {
                Error = _hdsService.Name + ", cannot set upper door lock state. " + ex.Message;
                TriggerEvent(Error, SMI.Common.ServiceAdapters.Models.LogEventType.Error);
                return false;
            }
        }

        public async Task<bool> PostTrayDoorLockState(bool locked)
        {
            try
            {
                HardwareState hardwareState = await GetHardwareState();
                if (hardwareState != null)
                {
                    if (hardwareState.HardwareStatus == HardwareStatus.Idle)
                    {
                        string uri = cosMxServiceAPIAdapter.PostTrayDoorLockStateUrl;
                        uri = uri + String.Format(@"/{0}", locked);
                        var response = _httpClientHDS.PostAsync(uri, null).Result;
                        response.EnsureSuccessStatusCode();
                        TriggerEvent($"Post Tray Door lock state {locked} success", SMI.Common.ServiceAdapters.Models.LogEventType.Debug);
                        return true;
                    }
                    else
                    {
                        throw new Exception("Automation is not idle.");
                    }
                }
                else
                {
                    throw new Exception("Automation is not idle.");
                }
            }
            catch (Exception ex)
            {
                Error = _hdsService.Name + ", cannot set tray door lock state. " + ex.Message;
                TriggerEvent(Error, SMI.Common.ServiceAdapters.Models.LogEventType.Error);
                return false;
            }
        }

        public async Task<bool> PostWasteDoorLockState(bool locked)
        {
            try
            {
                HardwareState hardwareState = await GetHardwareState();
                if (hardwareState != null)
                {
                    if (hardwareState.HardwareStatus == HardwareStatus.Idle)
                    {
                        string uri = cosMxServiceAPIAdapter.PostWasteDoorLockStateUrl;
                        uri = uri + String.Format(@"/{0}", locked);
                        var response = _httpClientHDS.PostAsync(uri, null).Result;
                        response.EnsureSuccessStatusCode();
                        TriggerEvent($"Post Waste Door lock state {locked} success", SMI.Common.ServiceAdapters.Models.LogEventType.Debug);
                        return true;
                    }
                    else
                    {
                        throw new Exception("Automation is not idle.");
                    }
                }
                else
                {
                    throw new Exception("Automation is not idle.");
                }
            }
            catch (Exception ex)
            {
                Error = _hdsService.Name + ", cannot set waste door lock state. " + ex.Message;
                TriggerEvent(Error, SMI.Common.ServiceAdapters.Models.LogEventType.Error);
                return false;
            }
        }

        public async Task<bool> PostSetConsumablesUnused()
        {
            try
            {
                string uri = cosMxServiceAPIAdapter.PostSetConsumablesUnusedUrl;
                var response = _httpClientHDS.PostAsync(uri, null).Result;
                response.EnsureSuccessStatusCode();
                TriggerEvent($"Post set consumables unused success", SMI.Common.ServiceAdapters.Models.LogEventType.Debug);
                return true;
            }
            catch (Exception ex)
            {
                Error = _hdsService.Name + ", cannot set consumables unused. " + ex.Message;
                TriggerEvent(Error, SMI.Common.ServiceAdapters.Models.LogEventType.Error);
                return false;
            }
        }

        public async Task<bool> PostRFIDScanStartBottles()
        {
            try
            {
                string uri = cosMxServiceAPIAdapter.PostRFIDScanStartBottlesUrl;
                var response = _httpClientHDS.PostAsync(uri, null).Result;
                response.EnsureSuccessStatusCode();
                TriggerEvent($"Post RFID scan start bottles success", SMI.Common.ServiceAdapters.Models.LogEventType.Debug);
                return true;
            }
            catch (Exception ex)
            {
                Error = _hdsService.Name + ", cannot start RFID scan for Bottles. " + ex.Message;
                TriggerEvent(Error, SMI.Common.ServiceAdapters.Models.LogEventType.Error);
                return false;
            }
        }

        public async Task<bool> PostRFIDScanStartTray()
        {
            try
            {
                string uri = cosMxServiceAPIAdapter.PostRFIDScanStartTrayUrl;
                var response = _httpClientHDS.PostAsync(uri, null).Result;
                response.EnsureSuccessStatusCode();
                TriggerEvent($"Post RFID scan start Tray success", SMI.Common.ServiceAdapters.Models.LogEventType.Debug);
                return true;
            }
            catch (Exception ex)
            {
                Error = _hdsService.Name + ", cannot start RFID scan for Tray. " + ex.Message;
                TriggerEvent(Error, SMI.Common.ServiceAdapters.Models.LogEventType.Error);
                return false;
            }
        }

        public async Task<bool> PostRFIDScanCancel()
        {
            try
            {
                string uri = cosMxServiceAPIAdapter.PostRFIDScanCancelUrl;
                var response = _httpClientHDS.PostAsync(uri, null).Result;
                response.EnsureSuccessStatusCode();
                TriggerEvent($"Post RFID scan cancel success", SMI.Common.ServiceAdapters.Models.LogEventType.Debug);
                return true;
            }
            catch (Exception ex)
            {
                Error = _hdsService.Name + ", cannot cancel RFID scan. " + ex.Message;
                TriggerEvent(Error, SMI.Common.ServiceAdapters.Models.LogEventType.Error);
                return false;
            }
        }

        public async Task<List<ProbeKit>> GetProbeKits()
        {
            try
            {
                string uri = cosMxServiceAPIAdapter.GetProbeKitsUrl;
                HttpResponseMessage response = await _httpClientADS.GetAsync(uri);
                return JsonHelpers.DeserializeResponse<List<ProbeKit>>(response);
            }
            catch (Exception ex)
            {
                Error = _adsService.Name + " is not running, cannot request probe kits. " + ex.Message;
                return null;
            }
        }

        public async Task<List<MorphologyKit>> GetMorphologyKits()
        {
            try
            {
                string uri = cosMxServiceAPIAdapter.GetMorphologyKitsUrl;
                HttpResponseMessage response = await _httpClientADS.GetAsync(uri);
                return JsonHelpers.DeserializeResponse<List<MorphologyKit>>(response);
            }
            catch (Exception ex)
            {
                Error = _adsService.Name + " is not running, cannot request morphology kits. " + ex.Message;
                return null;
            }
        }
    }
}
