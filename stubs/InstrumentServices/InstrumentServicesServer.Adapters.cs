// Stand-in for the instrument's HTTP services, second part: the endpoints that part 003's adapters reach
// beyond the installer's (batches and file events, runs, flow cells, triggers, scan areas, doors and RFID
// scans, kits, the CGS/CES configuration) and the sign-in service's authorize/token endpoints.
// Plain in-memory state, nothing canned: a body PUT or POSTed at a path is what a later GET of that path
// answers (and a GET of a folder lists the documents under it); a file event creates an active batch,
// a batch update moves it between the active and error lists, a redrive moves a flow cell's error
// batches back, the triggers that end a setup or an error return the application state (and a run state
// PUT at api/state/run, which then answers in place of the plain one) to Idle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;

namespace InstrumentServices
{
    public partial class InstrumentServicesServer
    {
        private readonly Dictionary<string, string> _documents = new Dictionary<string, string>();
        private readonly Dictionary<string, string> _codeChallenges = new Dictionary<string, string>();
        private static readonly JavaScriptSerializer Json = new JavaScriptSerializer();

        /// <summary>Stores a JSON document at a path, as a PUT of it would (tests).</summary>
        public void Put(string path, string json)
        {
            lock (_documents)
            {
                _documents[path.Trim('/')] = json;
            }
        }

        /// <summary>The document last PUT or POSTed at a path, or null.</summary>
        public string Get(string path)
        {
            lock (_documents)
            {
                return _documents.TryGetValue(path.Trim('/'), out string json) ? json : null;
            }
        }

        private bool AnswerAdapters(HttpListenerContext context, HttpListenerRequest request, string path)
        {
            string body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            if (path == "connect/authorize")
            {
                Authorize(context, request.QueryString);
                return true;
            }
            if (path == "connect/token")
            {
                IssueToken(context, HttpUtility.ParseQueryString(body));
                return true;
            }
            if (!path.StartsWith("api/") || !Authorized(request))
            {
                return false;
            }
            string[] parts = path.Split('/');
            lock (_documents)
            {
                switch (request.HttpMethod)
                {
                    case "GET":
                        string json = GetDocument(path);
                        if (json == null)
                        {
                            return false;
                        }
                        Reply(context, 200, json);
                        return true;
                    case "PUT":
                        if (path == "api/batches")
                        {
                            UpdateBatch(context, body);
                        }
                        else if (parts.Length == 5 && path.StartsWith("api/batches/flowcell/") && parts[4] == "redrive")
                        {
                            Reply(context, 200, Redrive(parts[3]).ToString());
                        }
                        else
                        {
                            _documents[path] = body;
                            Reply(context, 200, body);
                        }
                        return true;
                    case "POST":
                        Post(context, path, parts, body);
                        return true;
                }
            }
            return false;
        }

        private string GetDocument(string path)
        {
            // The CGS answers its DTA configuration queries with the instrument configuration registered.
            if (path.StartsWith("api/cgs/") && (path.EndsWith("/configuration/dta") || path.EndsWith("/configuration/dta/full") || path.EndsWith("/configuration/atomx")))
            {
                path = path.Substring(0, path.IndexOf("/configuration/")) + "/configuration/instrument";
            }
            if (_documents.TryGetValue(path, out string json))
            {
                return json;
            }
            var children = _documents.Where(d => d.Key.StartsWith(path + "/") && d.Key.IndexOf('/', path.Length + 1) < 0).Select(d => d.Value).ToList();
            return children.Count == 0 ? null : "[" + string.Join(",", children) + "]";
        }

        private void Post(HttpListenerContext context, string path, string[] parts, string body)
        {
            switch (path)
            {
                case "api/files/preview-scan":
                    Reply(context, 201, CreateBatch(body, "smi-preview-scan"));
                    return;
                case "api/files/morphology-2d":
                    Reply(context, 201, CreateBatch(body, "smi-morphology-visualization"));
                    return;
                case "api/files/spot-files":
                    Reply(context, 201, CreateBatch(body, "smi-flowcell"));
                    return;
                case "api/files/morphology-2d/complete":
                    Reply(context, 201, CompleteMultibatch(body, "smi-morphology-visualization"));
                    return;
                case "api/files/counting-cycles/complete":
                    Reply(context, 201, CompleteMultibatch(body, "smi-flowcell"));
                    return;
                case "api/runs/scrub-stale":
                    Reply(context, 200, ScrubStaleRuns());
                    return;
                case "api/triggers/cancel-run-setup":
                case "api/triggers/clear-critical-error":
                    AppState = "Idle";
                    if (_documents.TryGetValue("api/state/run", out string run))
                    {
                        var runState = (Dictionary<string, object>)Json.DeserializeObject(run);
                        runState["appState"] = AppState;
                        _documents["api/state/run"] = Json.Serialize(runState);
                    }
                    break;
            }
            // Door locks: the state posted as the last segment is kept at the door's path.
            if (parts.Length == 5 && parts[1] == "doors" && parts[3] == "lock")
            {
                _documents[string.Join("/", parts, 0, 4)] = parts[4].ToLowerInvariant();
                Reply(context, 200, "");
                return;
            }
            _documents[path] = body;
            Reply(context, path.StartsWith("api/triggers/") || path.StartsWith("api/files/") ? 201 : 200, body);
        }

        // A file event makes one batch of its files for the flow cell (the batch's entity; its parent is the
        // flow cell's run), active until it is updated.
        private string CreateBatch(string body, string schemaName)
        {
            var payload = (Dictionary<string, object>)Json.DeserializeObject(body);
            Guid batchId = Guid.NewGuid();
            object flowCellId = Field(payload, "FlowCellId");
            object runId = _documents.TryGetValue("api/flowcells/" + flowCellId, out string flowCell) ? Field((Dictionary<string, object>)Json.DeserializeObject(flowCell), "runId") : null;
            var files = new List<object>();
            foreach (Dictionary<string, object> file in (IEnumerable)Field(payload, "Files") ?? new object[0])
            {
                string filePath = (string)Field(file, "FilePath");
                files.Add(new Dictionary<string, object>
                {
                    ["fileId"] = Guid.NewGuid().ToString(), ["fileName"] = Path.GetFileName(filePath), ["fullPath"] = filePath,
                    ["fileTypeId"] = Guid.Empty.ToString(), ["fileTypeName"] = schemaName, ["transferStatus"] = "Created",
                    ["deleted"] = false, ["flowCellGuid"] = flowCellId, ["channelId"] = Field(file, "ChannelId") ?? 0,
                });
            }
            var batch = new Dictionary<string, object>
            {
                ["batchId"] = batchId.ToString(), ["entityId"] = flowCellId, ["parentId"] = runId ?? Guid.Empty.ToString(),
                ["schemaName"] = schemaName, ["schemaVersion"] = "1.0", ["status"] = "Created",
                ["statusCreatedOn"] = DateTime.UtcNow.ToString("o"), ["files"] = files,
            };
            string json = Json.Serialize(batch);
            _documents["api/batches/" + batchId] = json;
            ActiveBatchIds.Add(batchId);
            return "{\"success\":true,\"batch\":" + json + "}";
        }

        private void UpdateBatch(HttpListenerContext context, string body)
        {
            var batch = (Dictionary<string, object>)Json.DeserializeObject(body);
            Guid batchId = Guid.Parse(Field(batch, "batchId")?.ToString() ?? Guid.Empty.ToString());
            if (!_documents.ContainsKey("api/batches/" + batchId))
            {
                Reply(context, 404, Quote($"Batch {batchId} not found"));
                return;
            }
            _documents["api/batches/" + batchId] = body;
            ActiveBatchIds.Remove(batchId);
            ErrorBatchIds.Remove(batchId);
            string status = Field(batch, "status")?.ToString();
            if (status == "Error")
            {
                ErrorBatchIds.Add(batchId);
            }
            else if (status != "Completed")
            {
                ActiveBatchIds.Add(batchId);
            }
            Reply(context, 200, body);
        }

        private int Redrive(string flowCellId)
        {
            var batchIds = ErrorBatchIds.Where(id => _documents.TryGetValue("api/batches/" + id, out string json)
                && string.Equals(Field((Dictionary<string, object>)Json.DeserializeObject(json), "entityId")?.ToString(), flowCellId, StringComparison.OrdinalIgnoreCase)).ToList();
            foreach (Guid batchId in batchIds)
            {
                var batch = (Dictionary<string, object>)Json.DeserializeObject(_documents["api/batches/" + batchId]);
                batch["status"] = "CreateRequested";
                _documents["api/batches/" + batchId] = Json.Serialize(batch);
                ErrorBatchIds.Remove(batchId);
                ActiveBatchIds.Add(batchId);
            }
            return batchIds.Count;
        }

        // Groups the flow cell's batches of the schema into a multibatch.
        private string CompleteMultibatch(string body, string schemaName)
        {
            string flowCellId = Field((Dictionary<string, object>)Json.DeserializeObject(body), "FlowCellId")?.ToString();
            var batches = _documents.Where(d => d.Key.StartsWith("api/batches/")).Select(d => (Dictionary<string, object>)Json.DeserializeObject(d.Value))
                .Where(b => string.Equals(Field(b, "entityId")?.ToString(), flowCellId, StringComparison.OrdinalIgnoreCase) && (string)Field(b, "schemaName") == schemaName).ToList();
            // multibatchStatus is sent as a number: the model's status enum names no members.
            return Json.Serialize(new Dictionary<string, object>
            {
                ["multibatchId"] = Guid.NewGuid().ToString(), ["schemaName"] = schemaName, ["schemaVersion"] = "1.0",
                ["multibatchStatus"] = 0, ["batches"] = batches,
            });
        }

        // Runs other than the active one are stale and are removed.
        private string ScrubStaleRuns()
        {
            var stale = _documents.Keys.Where(k => k.StartsWith("api/runs/") && k.IndexOf('/', "api/runs/".Length) < 0).ToList();
            stale.ForEach(k => _documents.Remove(k));
            return "{\"result\":true,\"message\":" + Quote($"{stale.Count} stale runs scrubbed") + "}";
        }

        // Sign-in page stand-in: signs the caller in at once and sends the browser back with a code.
        private void Authorize(HttpListenerContext context, System.Collections.Specialized.NameValueCollection query)
        {
            string code = Guid.NewGuid().ToString("N");
            lock (_codeChallenges)
            {
                _codeChallenges[code] = query["code_challenge"];
            }
            context.Response.Redirect($"{query["redirect_uri"]}?code={code}&state={Uri.EscapeDataString(query["state"] ?? "")}");
            context.Response.Close();
        }

        // Exchanges a code for a token when the verifier hashes to the challenge the code was issued for.
        private void IssueToken(HttpListenerContext context, System.Collections.Specialized.NameValueCollection form)
        {
            string challenge;
            lock (_codeChallenges)
            {
                _codeChallenges.TryGetValue(form["code"] ?? "", out challenge);
                _codeChallenges.Remove(form["code"] ?? "");
            }
            string verified;
            using (var sha256 = SHA256.Create())
            {
                verified = Convert.ToBase64String(sha256.ComputeHash(Encoding.ASCII.GetBytes(form["code_verifier"] ?? ""))).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            }
            if (form["grant_type"] != "authorization_code" || challenge == null || challenge != verified)
            {
                Reply(context, 400, "{\"error\":\"invalid_grant\"}");
                return;
            }
            string token = Guid.NewGuid().ToString("N");
            lock (_tokens)
            {
                _tokens.Add(token);
            }
            Reply(context, 200, "{\"access_token\":" + Quote(token) + ",\"token_type\":\"Bearer\"}");
        }

        private static object Field(Dictionary<string, object> json, string name)
        {
            return json.FirstOrDefault(p => string.Equals(p.Key, name, StringComparison.OrdinalIgnoreCase)).Value;
        }
    }
}
