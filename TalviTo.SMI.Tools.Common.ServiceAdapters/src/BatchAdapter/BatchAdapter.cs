/*
 * Turns a flowcell's directory tree into batch JSON files, posts them to the service configured
 * under the key "Application", and reports on the resulting batches through that service, through
 * direct PostgreSQL queries and through Hangfire's monitoring API. GenerateBatches must find the
 * batch directory empty; it writes one file per batch there. SendBatches then reads every file
 * under that directory back and posts each as a payload. SendBatchesFromFileList and
 * SendBatchFromFileList build payloads straight from a list of paths instead. All service calls
 * share one HttpClient whose Authorization header each call replaces with a fresh token. Failures
 * are reported through the Error property and through DoWorkState messages raised on BatchEvent.
 */
using Hangfire;
using Hangfire.Storage.Monitoring;
using Npgsql;
using TalviTo.SMI.Common.ServiceAdapters.Events;
using TalviTo.SMI.Common.ServiceAdapters.Models;
using TalviTo.SMI.Tools.Common.APIVersion;
using TalviTo.SMI.Tools.Common.ServiceAdapters.AuthClientAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Helpers;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Models;
using TalviTo.SMI.Tools.Common.ServiceAdapters.StateServiceAdapter;
using TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using TalviTo.SMI.Tools.Common.ServiceClients.AppState;
using FilePayload = TalviTo.SMI.Tools.Common.ServiceAdapters.Models.FilePayload;
using FlowCellPayload = TalviTo.SMI.Tools.Common.ServiceAdapters.Models.FlowCellPayload;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.BatchAdapter
{
    /// <summary>
    /// Instances hold mutable state (the shared client and its headers, Error and BatchEvent), so
    /// calls made on one instance see each other's token header and the last Error written.
    /// </summary>
    public class BatchAdapter : IBatchAdapter
    {
        /// <summary>
        /// Built by CreateClient; each request method below overwrites its default Authorization
        /// header with a newly fetched token before sending.
        /// </summary>
        private HttpClient _httpClientADS;
        /// <summary>
        /// The settings entry whose key is "Application"; it is passed to every GetAccessToken and
        /// SetBearerToken call.
        /// </summary>
        private SMIWindowsService _adsService;
        private readonly ICosMxServiceAPIAdapter cosMxServiceAPIAdapter;
        private readonly IAuthClientAdapter authClientAdapter;
        private readonly IAppStateEnumVersion appStateEnumVersion;
        /// <summary>
        /// Supplies BatchJsonDirectory, where batch files are written and read, and
        /// MaxBatchFileCount, the largest group of paths sent in one request.
        /// </summary>
        private readonly BatchSettings batchSettings;
        private readonly IStateServiceAdapter stateServiceAdapter;

        /// <summary>
        /// Holds the last failure message. Failing methods set it and nothing here clears it, so
        /// after a success it may still hold an older message.
        /// </summary>
        public string Error { get; set; }
        /// <summary>
        /// Every progress and error message goes out through TriggerEvent. Each method reuses one
        /// DoWorkState and changes its level and text between triggers.
        /// </summary>
        public BaseEvent BatchEvent { get; set; }

        /// <summary>
        /// The constructor fetches a token and builds the client right away through CreateClient,
        /// so it blocks on the token request, and a failure there surfaces from the constructor.
        /// </summary>
        public BatchAdapter(
            IOptions<SMIServicesSettings> smiServiceSettings,
            ICosMxServiceAPIAdapter cosMxServiceAPIAdapter,
            IAuthClientAdapter authClientAdapter,
            IAppStateEnumVersion appStateEnumVersion,
            IOptions<BatchSettings> batchSettings,
            IStateServiceAdapter stateServiceAdapter
        )
        {
            this.cosMxServiceAPIAdapter = cosMxServiceAPIAdapter;
            this.authClientAdapter = authClientAdapter;
            this.appStateEnumVersion = appStateEnumVersion;
            this.batchSettings = batchSettings.Value;
            this.stateServiceAdapter = stateServiceAdapter;

            // FirstOrDefault over key/value pairs: if no entry has the key "Application", the
            // default pair is returned and its Value goes to the token calls as is.
            _adsService = smiServiceSettings.Value.Services.FirstOrDefault(s => s.Key == "Application").Value;

            BatchEvent = new BaseEvent();

            // Runs after _adsService is assigned, because CreateClient reads it.
            CreateClient();
        }

        /// <summary>
        /// Blocks on the token task through Result, then replaces _httpClientADS with the client
        /// SetBearerToken returns for that token.
        /// </summary>
        public void CreateClient()
        {
            var token = authClientAdapter.GetAccessToken(_adsService).Result;
            _httpClientADS = authClientAdapter.SetBearerToken(_adsService, token);
        }

        /// <summary>
        /// Sets a fresh bearer token, then sends a GET to the active-batches URL. Only status 200
        /// is deserialized into the Guid list. Any other status sets Error and throws. The catch
        /// rethrows, so the exception reaches the caller through the returned task.
        /// </summary>
        public async Task<List<Guid>> GetActiveBatchIds(bool workRequested = false)
        {
            try
            {
                var token = authClientAdapter.GetAccessToken(_adsService).Result;
                _httpClientADS.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", token);

                var endpoint = $"{cosMxServiceAPIAdapter.GetActiveBatchIdsUrl}";

                var response = _httpClientADS.GetAsync(endpoint).Result;

                // Only 200 counts as success. For example, a 401 sets Error to "Failed to get
                // active batches. Unauthorized" and throws.
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    return JsonHelpers.DeserializeResponse<List<Guid>>(response);
                }

                Error = $"Failed to get active batches. {response.StatusCode}";
                throw new Exception(Error);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same pattern as GetActiveBatchIds, against the errored-batches URL, with its own Error
        /// text.
        /// </summary>
        public async Task<List<Guid>> GetErrorBatchIds()
        {
            try
            {
                var token = authClientAdapter.GetAccessToken(_adsService).Result;
                _httpClientADS.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", token);

                var endpoint = $"{cosMxServiceAPIAdapter.GetErrorBatchIdsUrl}";

                var response = _httpClientADS.GetAsync(endpoint).Result;

                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    return JsonHelpers.DeserializeResponse<List<Guid>>(response);
                }

                Error = $"Failed to get errored batches. {response.StatusCode}";
                throw new Exception(Error);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns true only when both the active list and the error list come back empty. A failed
        /// fetch or a non-empty list returns false and leaves the reason in Error.
        /// </summary>
        public async Task<bool> AreBatchesComplete()
        {
            var state = new DoWorkState
            {
                LogEventType = LogEventType.Debug
            };

            state.LogEventType = LogEventType.Debug;
            state.Message = "Confirming batch transfers are complete";
            BatchEvent.TriggerEvent(state);

            List<Guid> activeBatches;
            List<Guid> errorBatches;

            try
            {
                // Result on a faulted task throws AggregateException, so Error receives that
                // wrapper's message rather than the inner text directly.
                activeBatches = GetActiveBatchIds().Result;
            }
            catch (Exception error)
            {
                Error = error.Message;
                return false;
            }
            
            try
            {
                errorBatches = GetErrorBatchIds().Result;
            }
            catch (Exception error)
            {
                Error = error.Message;
                return false;
            }

            // Active batches are checked first. With 3 active and 2 errored, Error becomes "3
            // active batches remaining" and the error list is never examined.
            if (activeBatches.Count == 0)
            {
                state.LogEventType = LogEventType.Debug;
                state.Message = "No active batches remaining";
                BatchEvent.TriggerEvent(state);
            }
            else
            {
                // Picks singular or plural wording: 1 gives "1 active batch remaining", 4 gives "4
                // active batches remaining".
                if (activeBatches.Count == 1)
                {
                    Error = $"{activeBatches.Count} active batch remaining";
                }
                else
                {
                    Error = $"{activeBatches.Count} active batches remaining";
                }
                return false;
            }

            // Reached only when no active batches remain.
            if (errorBatches.Count == 0)
            {
                state.LogEventType = LogEventType.Debug;
                state.Message = "No batches in error remaining";
                BatchEvent.TriggerEvent(state);
            }
            else
            {
                if (errorBatches.Count == 1)
                {
                    Error = $"{errorBatches.Count} batch in error remaining";
                }
                else
                {
                    Error = $"{errorBatches.Count} batches in error remaining";
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Concatenates active ids, then errored ids, without removing duplicates; an id in both
        /// lists appears twice. A failed fetch faults the returned task.
        /// </summary>
        public async Task<List<Guid>> GetUnfinishedBatches()
        {
            var list = new List<Guid>();
                
            var activeBatches = GetActiveBatchIds().Result;
            var errorBatches = GetErrorBatchIds().Result;

            // A null list from deserialization is skipped instead of throwing.
            if ((activeBatches != null) && (activeBatches.Count > 0))
            {
                list.AddRange(activeBatches);
            }

            if ((errorBatches != null) && (errorBatches.Count > 0))
            {
                list.AddRange(errorBatches);
            }

            return list;
        }

        /// <summary>
        /// Returns one row per pair of Status and ParentId with its row count, ordered by both. On
        /// any exception it sets Error, raises an ErrorLog event and returns the rows read before
        /// the failure.
        /// </summary>
        public async Task<List<BatchStatus>> GetBatchStatusReport(string connectionString)
        {
            var state = new DoWorkState
            {
                LogEventType = LogEventType.Debug
            };

            // The initializer's Debug level is replaced by Trace before the first event.
            state.LogEventType = LogEventType.Trace;
            state.Message = "Getting batch status report";
            BatchEvent.TriggerEvent(state);

            var report = new List<BatchStatus>();

            try
            {
                // The CASE turns the numeric Status into a label in the column "type". A status
                // outside 0 to 8 yields NULL, which ToString turns into an empty Type.
                var selectSQLStatement = "SELECT ";
                selectSQLStatement = selectSQLStatement + @"""Status"",";
                selectSQLStatement = selectSQLStatement + @" CASE";
                selectSQLStatement = selectSQLStatement + @" WHEN ""Status"" = 0 THEN 'None'";
                selectSQLStatement = selectSQLStatement + @" WHEN ""Status"" = 1 THEN 'CreateRequested'";
                selectSQLStatement = selectSQLStatement + @" WHEN ""Status"" = 2 THEN 'Created'";
                selectSQLStatement = selectSQLStatement + @" WHEN ""Status"" = 3 THEN 'InProgress'";
                selectSQLStatement = selectSQLStatement + @" WHEN ""Status"" = 4 THEN 'Completed'";
                selectSQLStatement = selectSQLStatement + @" WHEN ""Status"" = 5 THEN 'AbortRequested'";
                selectSQLStatement = selectSQLStatement + @" WHEN ""Status"" = 6 THEN 'Aborted'";
                selectSQLStatement = selectSQLStatement + @" WHEN ""Status"" = 7 THEN 'Error'";
                selectSQLStatement = selectSQLStatement + @" WHEN ""Status"" = 8 THEN 'FileRetryRequested'";
                selectSQLStatement = selectSQLStatement + @" END";
                // The unquoted alias RunId is folded to lowercase by PostgreSQL, and count() gets
                // the default column name "count"; the reader below uses exactly those names.
                selectSQLStatement = selectSQLStatement + @" ""type"", ""ParentId"" as RunId, count(""Status"")";
                selectSQLStatement = selectSQLStatement + @" FROM public.""Batches""";
                selectSQLStatement = selectSQLStatement + @" GROUP BY ""Status"", ""ParentId""";
                selectSQLStatement = selectSQLStatement + @" ORDER BY ""Status"", ""ParentId"";";

                using (var conn = new NpgsqlConnection(connectionString))
                {
                    // A new connection is opened for each call, and the using blocks dispose it
                    // together with the command and reader.
                    conn.Open();
                    using (var cmd = new NpgsqlCommand(selectSQLStatement, conn))
                    using (NpgsqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            var status = new BatchStatus();

                            status.Status = Convert.ToInt32(dr["Status"]);
                            status.Type = dr["type"].ToString();
                            // A NULL ParentId arrives as DBNull, whose ToString is empty. The Guid
                            // constructor rejects it, and the catch returns the rows read so far.
                            status.RunId = new Guid(dr["runid"].ToString());
                            status.Count = Convert.ToInt32(dr["count"]);

                            report.Add(status);
                        }
                    }
                }

                return report;
            }
            catch (Exception exception)
            {
                Error = $"Exception getting batch status report. {exception.Message}";

                state.LogEventType = LogEventType.ErrorLog;
                state.Message = Error;
                BatchEvent.TriggerEvent(state);

                return report;
            }
        }

        /// <summary>
        /// Lists every batch with its file count (a correlated subquery over BatchesFiles) and its
        /// Age, meaning StatusCreatedOn minus CreatedUtc. The slowest come first. Failures set
        /// Error, raise an ErrorLog event and return the rows read so far.
        /// </summary>
        public async Task<List<BatchTimeToComplete>> BatchTimeToCompleteReport(string connectionString)
        {
            var state = new DoWorkState
            {
                LogEventType = LogEventType.Debug
            };

            state.LogEventType = LogEventType.Trace;
            state.Message = "Getting batch time to complete report";
            BatchEvent.TriggerEvent(state);

            var report = new List<BatchTimeToComplete>();

            try
            {
                StringBuilder selectSQLStatement = new();

                selectSQLStatement.Append(@"SELECT");
                selectSQLStatement.Append(@" (");
                selectSQLStatement.Append(@"      SELECT COUNT(*)");
                selectSQLStatement.Append(@"      FROM public.""BatchesFiles"" bf");
                selectSQLStatement.Append(@"      WHERE ""bf"".""BatchId"" = ""b"".""BatchId""");
                selectSQLStatement.Append(@" ) as ""File_Count""");
                // In PostgreSQL, subtracting two timestamps gives an interval, which Npgsql reads
                // as a TimeSpan. A batch created at 10:00 whose status changed at 11:30 gets Age
                // "01:30:00". In a descending sort PostgreSQL puts NULL ages first.
                selectSQLStatement.Append(@" ,""StatusCreatedOn"" - ""CreatedUtc"" as ""Age""");
                selectSQLStatement.Append(@" ,""BatchId""");
                selectSQLStatement.Append(@" ,""Status""");
                selectSQLStatement.Append(@" ,""MeridianBatchId""");
                selectSQLStatement.Append(@" ,""EntityId""");
                selectSQLStatement.Append(@" ,""SchemaName""");
                selectSQLStatement.Append(@" ,""StatusCreatedOn""");
                selectSQLStatement.Append(@" ,""LastModifiedUtc""");
                selectSQLStatement.Append(@" ,""CreatedUtc""");
                selectSQLStatement.Append(@" FROM public.""Batches"" b");
                selectSQLStatement.Append(@" ORDER BY ""Age"" DESC;");

                using (var conn = new NpgsqlConnection(connectionString))
                {
                    conn.Open();
                    using (var cmd = new NpgsqlCommand(selectSQLStatement.ToString(), conn))
                    using (NpgsqlDataReader dr = cmd.ExecuteReader())
                    {
                        // Reused for every Guid column. When TryParse fails, the entry's property
                        // is not assigned and keeps its default.
                        var guid = Guid.Empty;
                        
                        while (dr.Read())
                        {
                            string column;
                            var entry = new BatchTimeToComplete();

                            column = "File_Count";
                            entry.FileCount = Convert.ToInt32(dr[column]);
                            
                            column = "Age";
                            entry.Age = (dr[column]).ToString();

                            column = "BatchId";
                            // A NULL column comes back as DBNull, not null, so it passes this
                            // check. Its empty string then fails TryParse and the property stays
                            // at its default.
                            if ((dr[column] != null) && (Guid.TryParse(dr[column].ToString(), out guid)))
                            {
                            entry.BatchId = guid;
                            }
                            
                            column = "Status";
                            // Convert.ToInt32 on DBNull throws, so a NULL Status ends the loop in
                            // the catch.
                            entry.Status = Convert.ToInt32(dr[column]);

                            column = "MeridianBatchId";
                            if ((dr[column] != null) && (Guid.TryParse(dr[column].ToString(), out guid)))
                            {
                                entry.MeridianBatchId = guid;
                            }

                            column = "EntityId";
                            if ((dr[column] != null) && (Guid.TryParse(dr[column].ToString(), out guid)))
                            {
                                entry.EntityId = guid;
                            }
                            
                            column = "SchemaName";
                            entry.SchemaName = dr[column].ToString();
                            
                            column = "StatusCreatedOn";
                            // The timestamp goes through text in the current culture and back. A
                            // NULL gives an empty string, which Convert.ToDateTime rejects, so the
                            // catch returns the partial report.
                            entry.StatusCreatedOnUtc = Convert.ToDateTime(dr[column].ToString());
                            
                            column = "LastModifiedUtc";
                            entry.LastModifiedUtc = Convert.ToDateTime(dr[column].ToString());
                            
                            column = "CreatedUtc";
                            entry.CreatedUtc = Convert.ToDateTime(dr[column].ToString());

                            report.Add(entry);
                        }
                    }
                }

                return report;
            }
            catch (Exception exception)
            {
                Error = $"Exception getting batch time to complete report. {exception.Message}";

                state.LogEventType = LogEventType.ErrorLog;
                state.Message = Error;
                BatchEvent.TriggerEvent(state);

                return report;
            }
        }

        /// <summary>
        /// Requires Hangfire job storage to be configured for the process. These counters read
        /// JobStorage.Current rather than the connection string passed to the report methods.
        /// </summary>
        public async Task<long> EnqueuedJobsCount()
        {
            var monitoringApi = JobStorage.Current.GetMonitoringApi();
            var queues = monitoringApi.Queues();

            long total = 0;

            // Sums the enqueued count of every queue Hangfire lists. For example, queues holding 5
            // and 2 jobs give 7, and no queues give 0.
            foreach (var queue in queues)
            {
                total += monitoringApi.EnqueuedCount(queue.Name);
            }

            return total;
        }

        /// <summary>
        /// Each of these counters returns one figure from the monitoring API as is. Succeeded and
        /// Deleted use the list counts.
        /// </summary>
        public async Task<long> ScheduledJobsCount()
        {
            var monitoringApi = JobStorage.Current.GetMonitoringApi();

            return monitoringApi.ScheduledCount();
        }

        public async Task<long> ProcessingJobsCount()
        {
            var monitoringApi = JobStorage.Current.GetMonitoringApi();

            return monitoringApi.ProcessingCount();
        }

        public async Task<long> SucceededJobsCount()
        {
            var monitoringApi = JobStorage.Current.GetMonitoringApi();

            return monitoringApi.SucceededListCount();
        }

        public async Task<long> FailedJobsCount()
        {
            var monitoringApi = JobStorage.Current.GetMonitoringApi();

            return monitoringApi.FailedCount();
        }

        public async Task<long> DeletedJobsCount()
        {
            var monitoringApi = JobStorage.Current.GetMonitoringApi();

            return monitoringApi.DeletedListCount();
        }

        /// <summary>
        /// Builds six fixed entries in the order Enqueued, Scheduled, Processing, Succeeded,
        /// Failed, Deleted. All counts are read before the first entry is added, so a failure in
        /// any count returns an empty list with Error set.
        /// </summary>
        public async Task<List<HangfireQueue>> HangfireQueueReport(string connectionString)
        {
            var state = new DoWorkState
            {
                LogEventType = LogEventType.Debug
            };

            state.LogEventType = LogEventType.Trace;
            state.Message = "Getting hangfire queue report";
            BatchEvent.TriggerEvent(state);

            var report = new List<HangfireQueue>();

            try
            {
                var enqueuedJobCount = await EnqueuedJobsCount();
                var scheduledJobCount = await ScheduledJobsCount();
                var processingJobCount = await ProcessingJobsCount();
                var succeededJobCount = await SucceededJobsCount();
                var failedJobCount = await FailedJobsCount();
                var deletedJobCount = await DeletedJobsCount();

                // The QueueName strings are fixed labels; anything that matches on them must use
                // them exactly as written here.
                report.Add(new HangfireQueue() { QueueName = "Enqueued", QueueCount = enqueuedJobCount });
                report.Add(new HangfireQueue() { QueueName = "Scheduled", QueueCount = scheduledJobCount });
                report.Add(new HangfireQueue() { QueueName = "Processing", QueueCount = processingJobCount });
                report.Add(new HangfireQueue() { QueueName = "Suceeded", QueueCount = succeededJobCount });
                report.Add(new HangfireQueue() { QueueName = "Failed", QueueCount = failedJobCount });
                report.Add(new HangfireQueue() { QueueName = "Deleted", QueueCount = deletedJobCount });

                return report;
            }
            catch (Exception exception)
            {
                Error = $"Exception getting hangfire queue report. {exception.Message}";

                state.LogEventType = LogEventType.ErrorLog;
                state.Message = Error;
                BatchEvent.TriggerEvent(state);

                return report;
            }
        }

        /// <summary>
        /// Writes batch JSON files from the tree at path into BatchJsonDirectory and returns how
        /// many it wrote. If that directory already has files, it returns 0 and writes nothing.
        /// Filesystem errors, such as a missing source path, propagate to the caller.
        /// </summary>
        public int GenerateBatches(string path, string schemaType, string flowcellId)
        {
            var state = new DoWorkState
            {
                LogEventType = LogEventType.Debug,
            };
            var count = 0;

            // Ensure directory exists
            if (Directory.Exists(batchSettings.BatchJsonDirectory) == false)
            {
                // Creates the directory on first use so the checks below have something to read.
                Directory.CreateDirectory(batchSettings.BatchJsonDirectory);
            }

            var directoryInfo = new DirectoryInfo(batchSettings.BatchJsonDirectory);
            // Only files directly in the directory block generation. Subdirectories and their
            // contents do not, although SendBatches later reads those too.
            if (directoryInfo.GetFiles("*", SearchOption.TopDirectoryOnly).Any())
            {
                state.LogEventType = LogEventType.ErrorLog;
                state.Message = "Files in " + batchSettings.BatchJsonDirectory + " must be removed before continuing";
                BatchEvent.TriggerEvent(state);

                return count;
            }
            
            // preview scan files sent as single-batch
            if (schemaType == "smi-preview-scan")
            {
                // Always counted as one batch, even when the tree has no files and the written
                // payload lists none.
                ADSStyle(path, flowcellId);
                ++count;
            }
            // all other schema types sent multibatch
            else
            {
                 // Returns the number of directories that held files directly; each of them
                 // produced one file.
                 count = MultibatchADSStyle(path, flowcellId);
            }
            
            state.LogEventType = LogEventType.Debug;
            state.Message = $"Created {count} batches";
            BatchEvent.TriggerEvent(state);

            return count;
        }

        /// <summary>
        /// Reads back every file under BatchJsonDirectory, posts each parsed payload to the URL for
        /// the schema type, and returns the batch ids created. The list is empty if validation
        /// fails, and shorter than the payload count if some posts fail.
        /// </summary>
        public async Task<List<string>> SendBatches(string schemaType)
        {
            var state = new DoWorkState
            {
                LogEventType = LogEventType.Debug
            };

            var batchIds = new List<string>();

            // Verify the batches have been generated
            var payloads = new List<FlowCellPayload>();
            // Reads recursively, and files that fail to parse are ignored.
            var directoryInfo = new DirectoryInfo(batchSettings.BatchJsonDirectory);

            foreach (var file in directoryInfo.GetFiles("*", SearchOption.AllDirectories))
            {
                using (var streamReader = new StreamReader(file.FullName))
                {
                    var jsonStr = streamReader.ReadToEnd();
                    if (jsonStr != null)
                    {
                        try
                        {
                            // The FlowCellId written as text by GenerateBatches must parse as the
                            // payload's Guid, or the file is skipped by the catch below.
                            var b = JsonConvert.DeserializeObject<FlowCellPayload>(jsonStr);
                            payloads.Add(b);
                        }
                        // Some files cannot be converted to a payload; they are skipped
                        catch (Exception)
                        {
                        }
                    }
                }
            }

            // Ensure there is only one batch
            if ((schemaType == "smi-preview-scan") && (payloads.Count != 1))
            {
                // Preview scans need exactly one parseable file. Zero files or several both end
                // here with an empty list.
                state.LogEventType = LogEventType.ErrorLog;
                state.Message = "Failed to send batches - No batches found for smi-preview-scan";
                BatchEvent.TriggerEvent(state);

                return batchIds;
            }

            // Any schema type with no parseable files stops here before any request is sent.
            if (payloads.Count == 0)
            {
                state.LogEventType = LogEventType.ErrorLog;
                state.Message = "Failed to send batches - No batches found present in " + batchSettings.BatchJsonDirectory;
                BatchEvent.TriggerEvent(state);
                
                return batchIds;
            }

            string endpoint;
            // Three schema types map to their event URLs. Any other type is reported and returns
            // the empty list before any request.
            switch (schemaType)
            {
                case "smi-preview-scan":
                    endpoint = cosMxServiceAPIAdapter.PreviewScanEventUrl;
                    break;

                case "smi-morphology-visualization":
                    endpoint = cosMxServiceAPIAdapter.Morphology2dEventUrl;
                    break;

                case "smi-flowcell":
                    endpoint = cosMxServiceAPIAdapter.SpotFileEventUrl;
                    break;
                    
                default:
                    state.LogEventType = LogEventType.ErrorLog;
                    state.Message = "Failed to send batches: Invalid Schema Type";
                    BatchEvent.TriggerEvent(state);

                    return batchIds;
            }
            
            var count = 0;

            // Each payload gets a fresh token and its own POST. A failure is logged and the loop
            // moves on, so one bad payload does not stop the rest.
            foreach (var payload in payloads)
            {
                try
                {
                    var token = authClientAdapter.GetAccessToken(_adsService).Result;
                    var stringContent = new StringContent(JsonConvert.SerializeObject(payload), Encoding.UTF8, "application/json");

                    _httpClientADS.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", token);
                    
                    // The response status is not checked here. A body that cannot be read as a
                    // batch result throws and lands in the catch.
                    var result = JsonHelpers.DeserializeResponse<FlowCellPayloadResult>(_httpClientADS.PostAsync(endpoint, stringContent).Result);
                    batchIds.Add(result.Batch.BatchId.ToString());

                    state.LogEventType = LogEventType.Debug;
                    // The counter rises only on success. With 3 payloads where the second fails,
                    // the messages read "(1 of 3)", an error, then "(2 of 3)".
                    state.Message = $"({++count} of {payloads.Count}) BatchId: {result.Batch.BatchId.ToString()}";
                    BatchEvent.TriggerEvent(state);
                }
                catch (Exception e)
                {
                    state.LogEventType = LogEventType.ErrorLog;
                    state.Message = $"Failed to send {schemaType} for flowcell Id {payload.FlowCellId}. {e.Message}";
                    BatchEvent.TriggerEvent(state);
                }
            }
            
            // Reports successes only, so the figure can be lower than the number of files read.
            state.LogEventType = LogEventType.Debug;
            state.Message = $"Sent {batchIds.Count} batches";
            BatchEvent.TriggerEvent(state);

            return batchIds;
        }

        /// <summary>
        /// Sends the paths in fixed-size groups one after another and returns one entry per group,
        /// in order.
        /// </summary>
        public async Task<List<string>> SendBatchesFromFileList(string schemaType, Guid flowcellId, List<string> files)
        {
            var state = new DoWorkState
            {
                LogEventType = LogEventType.Debug
            };

            var batchIds = new List<string>();

            // The list is split in order into groups of at most MaxBatchFileCount, and the
            // last group may be smaller. For example, 2500 files with a maximum of 1000 give 1000,
            // 1000 and 500. An empty list gives no groups and no requests. A size of 0 throws
            // DivideByZeroException.
            var filesToBatch = files.Select((file, index) => new { file, index }).GroupBy(x => x.index / batchSettings.MaxBatchFileCount, x => x.file).ToList();
            
            // Groups are awaited in sequence. A failed group contributes "" because
            // SendBatchFromFileList returns that on failure. With 2500 files, a limit of 1000 and
            // a failed second group, the result is an id, "", an id, and the message reads "Sent 3
            // batches".
            foreach (var filesToSend in filesToBatch)
            {
                batchIds.Add(await SendBatchFromFileList(schemaType, flowcellId, filesToSend.ToList()));
            }
            
            state.LogEventType = LogEventType.Debug;
            state.Message = $"Sent {batchIds.Count} batches";
            BatchEvent.TriggerEvent(state);

            return batchIds;
        }

        /// <summary>
        /// Posts all given paths as one payload for the flowcell and returns the new batch id as
        /// text, or "" when the list is too long, the schema type is unknown or the post fails.
        /// </summary>
        public async Task<string> SendBatchFromFileList(string schemaType, Guid flowcellId, List<string> files)
        {
            var state = new DoWorkState
            {
                LogEventType = LogEventType.Debug
            };

            var retval = "";

            // With a limit of 1000, 1001 paths are rejected with an ErrorLog event and ""; exactly
            // 1000 are sent. An empty list passes and is posted with no files.
            if (files.Count > batchSettings.MaxBatchFileCount)
            { 
                state.LogEventType = LogEventType.ErrorLog;
                state.Message = $"Failed to send {schemaType} for flowcell Id {flowcellId}. Batch count exceeds max of: {batchSettings.MaxBatchFileCount}";
                BatchEvent.TriggerEvent(state);
                return retval;
            }
            
            var payloads = new List<FlowCellPayload>();

            // Only FilePath is set on each file entry; the flowcell id comes from the argument
            // rather than from any file.
            var payload = new FlowCellPayload
            {
                FlowCellId = flowcellId,
                Files = new List<FilePayload>()
            };

            foreach (var f in files)
            {
                var tempFile = new FilePayload
                {
                    FilePath = f
                };
                payload.Files.Add(tempFile);
            }
            payloads.Add(payload);
            
            // Ensure there is only one batch
            if ((schemaType == "smi-preview-scan") && (payloads.Count != 1))
            {
                state.LogEventType = LogEventType.ErrorLog;
                state.Message = "Failed to send batches - No batches found for smi-preview-scan";
                BatchEvent.TriggerEvent(state);

                return retval;
            }

            if (payloads.Count == 0)
            {
                state.LogEventType = LogEventType.ErrorLog;
                state.Message = "Failed to send batches - No batches found present in " + batchSettings.BatchJsonDirectory;
                BatchEvent.TriggerEvent(state);
                
                return retval;
            }

            string endpoint;
            // Same schema-type to URL mapping as SendBatches; an unknown type returns "" before
            // any request.
            switch (schemaType)
            {
                case "smi-preview-scan":
                    endpoint = cosMxServiceAPIAdapter.PreviewScanEventUrl;
                    break;

                case "smi-morphology-visualization":
                    endpoint = cosMxServiceAPIAdapter.Morphology2dEventUrl;
                    break;

                case "smi-flowcell":
                    endpoint = cosMxServiceAPIAdapter.SpotFileEventUrl;
                    break;
                    
                default:
                    state.LogEventType = LogEventType.ErrorLog;
                    state.Message = "Failed to send batches: Invalid Schema Type";
                    BatchEvent.TriggerEvent(state);

                    return retval;
            }
            
            var count = 0;

            foreach (var p in payloads)
            {
                try
                {
                    // Fresh token for this request, same as in SendBatches.
                    var token = authClientAdapter.GetAccessToken(_adsService).Result;
                    var stringContent = new StringContent(JsonConvert.SerializeObject(p), Encoding.UTF8, "application/json");

                    _httpClientADS.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", token);
                    
                    var result = JsonHelpers.DeserializeResponse<FlowCellPayloadResult>(_httpClientADS.PostAsync(endpoint, stringContent).Result);
                    // retval changes only on a successful post, so it stays "" if the post throws.
                    retval = result.Batch.BatchId.ToString();

                    state.LogEventType = LogEventType.Debug;
                    state.Message = $"({++count} of {payloads.Count}) BatchId: {result.Batch.BatchId.ToString()}";
                    BatchEvent.TriggerEvent(state);
                }
                catch (Exception e)
                {
                    state.LogEventType = LogEventType.ErrorLog;
                    state.Message = $"Failed to send {schemaType} for flowcell Id {p.FlowCellId}. {e.Message}";
                    BatchEvent.TriggerEvent(state);
                }
            }
            
            state.LogEventType = LogEventType.Debug;
            // Raised whether or not the post succeeded; the return value tells the two apart.
            state.Message = $"Sent batch.";
            BatchEvent.TriggerEvent(state);

            return retval;
        }

        /// <summary>
        /// Returns true when at least one row in Files matches both the flowcell id and the exact
        /// full path. Failures set Error, raise an ErrorLog event and return false.
        /// </summary>
        public async Task<bool> QueryDatabaseHasFile(string connectionString, Guid flowcellId, string filePath)
        {
            var state = new DoWorkState
            {
                LogEventType = LogEventType.Debug
            };

            var hasFile = false;

            try
            {
                var selectSQLStatement = "SELECT *";
                selectSQLStatement = selectSQLStatement + @" FROM public.""Files"" f";
                // The Guid is written in its default hyphenated form, while the path goes in as a
                // parameter.
                selectSQLStatement = selectSQLStatement + $@" WHERE f.""FlowCellId"" = '{flowcellId}'";
                selectSQLStatement = selectSQLStatement + @" AND f.""FullPath"" = @filePath";

                using (var conn = new NpgsqlConnection(connectionString))
                {
                    conn.Open();
                    using (var cmd = new NpgsqlCommand(selectSQLStatement, conn))
                    {
                        // A null path is sent as DBNull. In SQL, comparing with NULL is never
                        // true, so a null path always returns false.
                        cmd.Parameters.AddWithValue("filePath", (object)filePath ?? DBNull.Value);

                        using (NpgsqlDataReader dr = cmd.ExecuteReader())
                        {
                            // Reads through every matching row. Any single row makes the result
                            // true, and two rows still give true.
                            while (dr.Read())
                            {
                                hasFile = true;
                            }
                        }
                    }
                }

                return hasFile;
            }
            catch (Exception exception)
            {
                Error = $"Exception searching for file. {exception.Message}";

                state.LogEventType = LogEventType.ErrorLog;
                state.Message = Error;
                BatchEvent.TriggerEvent(state);
                
                return hasFile;
            }
        }

        /// <summary>
        /// Lists batches in the error status, newest first, with file counts. EntityId fills
        /// FlowCellId and ParentId fills RunId. Failures set Error, raise an ErrorLog event and
        /// return the rows read so far.
        /// </summary>
        public async Task<List<BatchInformation>> GetBatchErrorReport(string connectionString)
        {
            var state = new DoWorkState
            {
                LogEventType = LogEventType.Debug
            };

            state.LogEventType = LogEventType.Trace;
            state.Message = "Getting batch error report";
            BatchEvent.TriggerEvent(state);

            var report = new List<BatchInformation>();

            try
            {
                var batchError = 7; // Status value for Error
                                
                var selectSQLStatement = "SELECT";
                selectSQLStatement = selectSQLStatement + @" (";
                selectSQLStatement = selectSQLStatement + @"      SELECT COUNT(*)";
                selectSQLStatement = selectSQLStatement + @"      FROM public.""BatchesFiles"" bf";
                selectSQLStatement = selectSQLStatement + @"      WHERE ""bf"".""BatchId"" = ""b"".""BatchId""";
                selectSQLStatement = selectSQLStatement + @" ) as ""File_Count""";
                selectSQLStatement = selectSQLStatement + @" ,""BatchId""";
                selectSQLStatement = selectSQLStatement + @" ,""MeridianBatchId""";
                selectSQLStatement = selectSQLStatement + @" ,""EntityId""";
                selectSQLStatement = selectSQLStatement + @" ,""ParentId""";
                selectSQLStatement = selectSQLStatement + @" ,""SchemaName""";
                selectSQLStatement = selectSQLStatement + @" ,""Status""";
                selectSQLStatement = selectSQLStatement + @" ,""CreatedUtc""";
                selectSQLStatement = selectSQLStatement + @" FROM public.""Batches"" b";
                // The status value is a local integer placed into the SQL text, not a caller
                // value.
                selectSQLStatement = selectSQLStatement + $@" WHERE ""Status"" = {batchError}";
                selectSQLStatement = selectSQLStatement + @" ORDER BY ""CreatedUtc"" DESC;";

                using (var conn = new NpgsqlConnection(connectionString))
                {
                    conn.Open();
                    using (var cmd = new NpgsqlCommand(selectSQLStatement, conn))
                    using (NpgsqlDataReader dr = cmd.ExecuteReader())
                    {
                        var guid = Guid.Empty;
                        
                        while (dr.Read())
                        {
                            string column;
                            var entry = new BatchInformation();

                            column = "File_Count";
                            entry.FileCount = Convert.ToInt32(dr[column]);
                            
                            // As in the time report, NULL Guid columns pass the null check as
                            // DBNull and leave the property at its default.
                            column = "BatchId";
                            if ((dr[column] != null) && (Guid.TryParse(dr[column].ToString(), out guid)))
                            {
                                entry.BatchId = guid;
                            }

                            column = "MeridianBatchId";
                            if ((dr[column] != null) && (Guid.TryParse(dr[column].ToString(), out guid)))
                            {
                                entry.MeridianBatchId = guid;
                            }

                            column = "EntityId";
                            if ((dr[column] != null) && (Guid.TryParse(dr[column].ToString(), out guid)))
                            {
                                entry.FlowCellId = guid;
                            }

                            column = "ParentId";
                            if ((dr[column] != null) && (Guid.TryParse(dr[column].ToString(), out guid)))
                            {
                                entry.RunId = guid;
                            }

                            column = "SchemaName";
                            // DBNull passes this check, so a NULL SchemaName becomes an empty
                            // string.
                            if (dr[column] != null)
                            {
                                entry.SchemaName = dr[column].ToString();
                            }
                            
                            column = "Status";
                            // The integer is cast straight to the enum; C# accepts any integer
                            // this way, including values without a named member.
                            entry.Status = (ServiceClients.Models.ApplicationService.TransmissionStatus)Convert.ToInt32(dr[column]);

                            column = "CreatedUtc";
                            // A NULL CreatedUtc passes as DBNull and then fails to convert from an
                            // empty string, which ends the report in the catch.
                            if (dr[column] != null)
                            {
                                entry.CreatedUtc = Convert.ToDateTime(dr[column].ToString());
                            }
                            
                            report.Add(entry);
                        }
                    }
                }

                return report;
            }
            catch (Exception exception)
            {
                Error = $"Exception getting batch status report. {exception.Message}";

                state.LogEventType = LogEventType.ErrorLog;
                state.Message = Error;
                BatchEvent.TriggerEvent(state);

                return report;
            }
        }

        /// <summary>
        /// Tells the service that all batches of a multibatch flowcell have been sent. It returns
        /// true only on 201 Created. Token and network failures are not caught, so they fault the
        /// returned task.
        /// </summary>
        public async Task<bool> CompleteMultiBatch(string schemaType, Guid flowCellId)
        {
            var state = new DoWorkState
            {
                LogEventType = LogEventType.Debug
            };

            // The payload carries only the flowcell id; the file list stays empty.
            var payload = new FlowCellPayload
            {
                FlowCellId = flowCellId,
                Files = new List<FilePayload>()
            };
            
            // Ensure correct endpoint for multibatch
            string endpoint;
            // Only the two multibatch schema types have completion URLs. Preview scans, sent as
            // one batch, fall to the default and return false.
            switch (schemaType)
            {
                case "smi-morphology-visualization":
                    endpoint = cosMxServiceAPIAdapter.Morphology2dCompleteEvent;
                    break;

                case "smi-flowcell":
                    endpoint = cosMxServiceAPIAdapter.CountingCyclesCompleteUrl;
                    break;
                    
                default:
                    state.LogEventType = LogEventType.ErrorLog;
                    state.Message = "Invalid Schema Type for Multibatch";
                    BatchEvent.TriggerEvent(state);

                    return false;
            }

            var token = authClientAdapter.GetAccessToken(_adsService).Result;
            var stringContent = new StringContent(JsonConvert.SerializeObject(payload), Encoding.UTF8, "application/json");

            _httpClientADS.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", token);
            
            var response = _httpClientADS.PostAsync(endpoint, stringContent).Result;

            // Only 201 counts. A 200 is reported as "Status Code OK received, expected Created"
            // and returns false without setting Error.
            if (response.StatusCode == System.Net.HttpStatusCode.Created)
            {
                var multibatch = JsonHelpers.DeserializeResponse<TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService.Multibatch>(response);
                state.LogEventType = LogEventType.Debug;
                state.Message = $"Multibatch Id Created: {multibatch.MultibatchId}";
                BatchEvent.TriggerEvent(state);

                return true;
            }

            state.LogEventType = LogEventType.ErrorLog;
            state.Message = $"Status Code {response.StatusCode} received, expected {System.Net.HttpStatusCode.Created}";
            BatchEvent.TriggerEvent(state);

            return false;
        }

        /// <summary>
        /// Fetches one batch. The URL setting is used as a format string with batchId as argument
        /// 0. Only 200 is deserialized; other statuses set Error and throw.
        /// </summary>
        public async Task<Batch> GetBatch(Guid batchId)
        {
            try
            {
                var token = authClientAdapter.GetAccessToken(_adsService).Result;
                _httpClientADS.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", token);

                var endpoint = $"{string.Format(cosMxServiceAPIAdapter.GetBatchByIdUrl, batchId)}";

                var response = _httpClientADS.GetAsync(endpoint).Result;

                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    return JsonHelpers.DeserializeResponse<Batch>(response);
                }

                Error = $"Failed to get batch by id. {response.StatusCode}";
                throw new Exception(Error);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Sends the whole serialized batch with PUT and returns the service's copy on 200. Other
        /// statuses set Error and throw.
        /// </summary>
        public async Task<Batch> UpdateBatch(Batch batch)
        {
            try
            {
                var stringContent = new StringContent(JsonConvert.SerializeObject(batch), Encoding.UTF8, "application/json");

                var token = authClientAdapter.GetAccessToken(_adsService).Result;
                _httpClientADS.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", token);

                var endpoint = $"{cosMxServiceAPIAdapter.UpdateBatchUrl}";

                var response = _httpClientADS.PutAsync(endpoint, stringContent).Result;

                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    return JsonHelpers.DeserializeResponse<Batch>(response);
                }

                Error = $"Failed to update batch. {response.StatusCode}";
                throw new Exception(Error);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Combines the service's batch with flowcell details: slot, count of fields of view, and
        /// the directory of the batch's first file.
        /// </summary>
        public async Task<BatchInformation> GetBatchInformation(BatchQueryArgs args)
        {
            var state = new DoWorkState()
            {
                LogEventType = LogEventType.Debug,
            };
            state.LogEventType = LogEventType.Debug;
            state.Message = "Getting batch information";
            BatchEvent.TriggerEvent(state);

            // An error from GetBatch propagates, so no partial information is returned.
            var batch = await GetBatch(args.BatchId);
            
            var batchInformation = new BatchInformation(batch);

            // FlowCellId must have a value, since Value on an empty nullable throws.
            var flowcell = await stateServiceAdapter.GetFlowCellById(batchInformation.FlowCellId.Value);
            if (flowcell != null)
            {
                // batch.Files must be non-empty, since First throws otherwise. Only the first file
                // decides BaseDirectory.
                var batchFile = batch.Files.First();
                var fileFromFlowcellDetails = flowcell.Files.FirstOrDefault(x => x.FileId == batchFile.FileId);

                // SlotNumber must have a value here. A null list of fields of view gives a
                // FovCount of 0.
                batchInformation.Slot = flowcell.SlotNumber.Value;
                batchInformation.FovCount = flowcell.FieldOfViews?.Count ?? 0;
                batchInformation.BaseDirectory = Path.GetDirectoryName(fileFromFlowcellDetails?.FullPath);
                // Two consecutive backslashes become one. A run of four becomes two, since Replace
                // does not rescan its own output.
                batchInformation.BaseDirectory = batchInformation.BaseDirectory.Replace(@"\\", @"\");
            }
            
            return batchInformation;
        }

        /// <summary>
        /// Read-modify-write: fetches the batch, changes only Status, and sends the whole fetched
        /// batch back with PUT.
        /// </summary>
        public async Task<BatchInformation> UpdateBatchInformation(BatchQueryArgs args)
        {
            var state = new DoWorkState()
            {
                LogEventType = LogEventType.Debug,
            };
            state.LogEventType = LogEventType.Debug;
            state.Message = "Updating batch information";
            BatchEvent.TriggerEvent(state);

            var batch = await GetBatch(args.BatchId);
            batch.Status = args.Status;
            var response = await UpdateBatch(batch);

           return new BatchInformation(response);
        }

        /// <summary>
        /// Only the Error status is answered, with the errored ids from the service. Any other
        /// status returns an empty list without a request.
        /// </summary>
        public async Task<List<Guid>> GetBatchReport (Models.BatchQueryArgs args)
        {
            if (args.Status == ServiceClients.Models.ApplicationService.TransmissionStatus.Error)
            {
                return await GetErrorBatchIds();
            }
            return new List<Guid>();
        }

        /// <summary>
        /// Sends a PUT with no body to the flowcell's redrive URL and returns the integer in the
        /// 200 response. Other statuses set Error and throw.
        /// </summary>
        public async Task<int> RedriveFlowcellErrors(Guid flowCellId)
        {
            try
            {
                var token = authClientAdapter.GetAccessToken(_adsService).Result;
                _httpClientADS.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", token);

                var endpoint = $"{string.Format(cosMxServiceAPIAdapter.RedriveFlowCellUrl, flowCellId)}";

                var response = _httpClientADS.PutAsync(endpoint, null).Result;

                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    return JsonHelpers.DeserializeResponse<int>(response);
                }

                Error = $"Failed to redrive flowcell by id. {response.StatusCode}";
                throw new Exception(Error);
            }
            catch (Exception)
            {
                throw;
            }
        }

        // All files below the directory are written out as a single batch.
        private void ADSStyle(string directory, string flowCellId)
        {
            // Walks every file at any depth under the directory. ChannelId is fixed to 1, and
            // backslashes become forward slashes, so x\y.tif is written as x/y.tif.
            var files = new List<ADSFilePayload>();
            var fileds = Directory.GetFiles(directory, "*.*", SearchOption.AllDirectories);
            
            foreach (var file in fileds)
            {
                files.Add(new ADSFilePayload()
                    {
                        ChannelId = 1,
                        FilePath = file.Replace("\\", "/"),
                    }
                );
            }

            // FlowCellId stays the caller's string here. SendBatches later reads it back as a
            // Guid, so it must be in Guid form.
            var payload = new
            {
                FlowCellId = flowCellId,
                Files = files
            };
            
            var jsonString = JsonConvert.SerializeObject(payload, Newtonsoft.Json.Formatting.Indented);
            // Overwrites any existing file of this name. GenerateBatches' empty-directory check
            // runs before this is reached.
            System.IO.File.WriteAllText(Path.Combine(batchSettings.BatchJsonDirectory, "ads-json.txt"), jsonString);
            
            Console.WriteLine(jsonString);
            Console.WriteLine(directory);
        }

        // Each method call is single directory deep, with only the bottom level directory containing image files.
        // Each directory that contains files is sent as a batch contained within a multibatch.
        private int MultibatchADSStyle(string directory, string flowCellId)
        {
            // Counts the files this directory and everything below it wrote.
            var count = 0;
            
            var directorySplit = directory.Split('\\', '/');
            // The path is split on either separator, so a path with fewer than two segments cannot
            // form an identifier. It yields 0 batches, and its subdirectories are never visited.
            if (directorySplit.Length < 2)
            {
                return 0;
            }

            // Joins the last two path segments. ".../Run1/FOV001" gives "Run1-FOV001", and
            // "C:/Run1" gives "C-Run1" once the colon is dropped. A trailing separator leaves an
            // empty last segment, so "a/b/" gives "b-". Two directories with the same last two
            // segments write the same file name, and the later one overwrites the earlier while
            // both are counted.
            var newFileNameIdentifier = directorySplit[directorySplit.Length - 2] + "-" + directorySplit.Last();
            newFileNameIdentifier = newFileNameIdentifier.Replace(":", "");

            // recursively send any directories found in the current directory
            foreach (var d in Directory.GetDirectories(directory, "*", SearchOption.TopDirectoryOnly))
            {
                // Depth-first: child directories are written before this one's own files, and
                // their counts add up.
                count = count + MultibatchADSStyle(d, flowCellId);
            }

            var files = new List<ADSFilePayload>();
            // Only files directly in this directory belong to its batch; deeper files went to the
            // child batches.
            var fileds = Directory.GetFiles(directory, "*.*", SearchOption.TopDirectoryOnly);
            
            foreach (var file in fileds)
            {
                files.Add(new ADSFilePayload()
                    {
                        ChannelId = 1,
                        FilePath = file.Replace("\\", "/"),
                    }
                );
            }

            // A directory without direct files writes nothing and passes on only its children's
            // count.
            if (files.Any() == false)
            {
                return count;
            }
            
            var payload = new
            {
                FlowCellId = flowCellId,
                Files = files
            };

            var jsonString = JsonConvert.SerializeObject(payload, Newtonsoft.Json.Formatting.Indented);
            // Same payload shape as the single-batch file, named after this directory's
            // identifier.
            System.IO.File.WriteAllText(Path.Combine(batchSettings.BatchJsonDirectory, newFileNameIdentifier + ".txt"), jsonString);
            
            Console.WriteLine(jsonString);
            Console.WriteLine(directory);

            // Adds this directory's own batch to its children's total.
            ++count;

            return count;
        }
    }
}
