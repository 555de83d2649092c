// Stand-in for the instrument's HTTP services (Identity, Application and Hardware services, and the
// update server's files), used by the OS-updates installer on this machine. All services share one
// port on 127.0.0.1. It issues access tokens, answers the health check, the run and hardware state
// and the active/error batch ids from in-memory state, and serves files (setupgroups.json, update
// files) from a folder. The state is set by its properties (tests) or by GET "stub/state?..."
// (the start command), e.g. stub/state?appState=Running&activeRun=true&hardwareStatus=Busy.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace InstrumentServices
{
    public partial class InstrumentServicesServer
    {
        private HttpListener? _listener;
        private Thread? _thread;
        private readonly HashSet<string> _tokens = new HashSet<string>();

        public string AppState { get; set; } = "Idle";
        public bool ActiveRun { get; set; }
        public string HardwareStatus { get; set; } = "Idle";
        public string HealthStatus { get; set; } = "Ok";
        public List<Guid> ActiveBatchIds { get; set; } = new List<Guid>();
        public List<Guid> ErrorBatchIds { get; set; } = new List<Guid>();
        /// <summary>Folder whose files are served for any other GET (setupgroups.json, updates).</summary>
        public string FilesFolder { get; set; } = "";
        /// <summary>Paths asked for, in order ("GET api/state/run").</summary>
        public List<string> Requests { get; } = new List<string>();

        public void Start(int port)
        {
            _listener = new HttpListener();
            _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            _listener.Start();
            _thread = new Thread(Listen) { IsBackground = true };
            _thread.Start();
        }

        public void Stop()
        {
            _listener?.Close();
            _listener = null;
        }

        private void Listen()
        {
            var listener = _listener;
            while (listener != null && listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            string path = request.Url.AbsolutePath.Trim('/');
            lock (Requests)
            {
                Requests.Add($"{request.HttpMethod} {path}");
            }
            try
            {
                switch (path)
                {
                    case "api/auth/token":
                        string token = Guid.NewGuid().ToString("N");
                        lock (_tokens)
                        {
                            _tokens.Add(token);
                        }
                        Reply(context, 200, Quote(token));
                        return;
                    case "stub/state":
                        SetState(request.QueryString);
                        Reply(context, 200, "{" + $"\"appState\":{Quote(AppState)},\"activeRun\":{Bool(ActiveRun)},\"hardwareStatus\":{Quote(HardwareStatus)},\"healthStatus\":{Quote(HealthStatus)},\"activeBatchIds\":{Ids(ActiveBatchIds)},\"errorBatchIds\":{Ids(ErrorBatchIds)}" + "}");
                        return;
                }
                if (AnswerAdapters(context, request, path)) return;

                if (path.StartsWith("api/") || path.StartsWith("smi-service/"))
                {
                    if (!Authorized(request))
                    {
                        Reply(context, 401, "");
                        return;
                    }
                    switch (path)
                    {
                        case "smi-service/health-check":
                            Reply(context, 200, "{\"status\":" + Quote(HealthStatus) + "}");
                            return;
                        case "api/state/run":
                            string run = ActiveRun ? ",\"activeRun\":{\"runId\":\"" + Guid.Empty + "\",\"active\":true}" : "";
                            Reply(context, 200, "{\"appState\":" + Quote(AppState) + run + "}");
                            return;
                        case "api/state/hardware":
                            Reply(context, 200, "{\"hardwareStatus\":" + Quote(HardwareStatus) + "}");
                            return;
                        case "api/batches/active":
                            Reply(context, 200, Ids(ActiveBatchIds));
                            return;
                        case "api/batches/error":
                            Reply(context, 200, Ids(ErrorBatchIds));
                            return;
                    }
                    Reply(context, 404, "");
                    return;
                }

                string file = FilesFolder == "" ? "" : Path.Combine(FilesFolder, path);
                if (request.HttpMethod == "GET" && File.Exists(file))
                {
                    Reply(context, 200, File.ReadAllBytes(file));
                    return;
                }
                Reply(context, 404, "");
            }
            catch (Exception ex)
            {
                try
                {
                    Reply(context, 500, Quote(ex.Message));
                }
                catch (Exception)
                {
                    // The client has gone or the reply was already sent.
                }
            }
        }

        private bool Authorized(HttpListenerRequest request)
        {
            string header = request.Headers["Authorization"] ?? "";
            lock (_tokens)
            {
                return header.StartsWith("Bearer ") && _tokens.Contains(header.Substring(7));
            }
        }

        /// <summary>
        /// Sets the state from query values: appState, activeRun, hardwareStatus, healthStatus,
        /// activeBatchIds and errorBatchIds (comma-separated ids).
        /// </summary>
        public void SetState(NameValueCollection q)
        {
            if (q["appState"] != null) AppState = q["appState"];
            if (q["activeRun"] != null) ActiveRun = bool.Parse(q["activeRun"]);
            if (q["hardwareStatus"] != null) HardwareStatus = q["hardwareStatus"];
            if (q["healthStatus"] != null) HealthStatus = q["healthStatus"];
            if (q["activeBatchIds"] != null) ActiveBatchIds = ParseIds(q["activeBatchIds"]);
            if (q["errorBatchIds"] != null) ErrorBatchIds = ParseIds(q["errorBatchIds"]);
        }

        private static List<Guid> ParseIds(string text)
        {
            return text.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(Guid.Parse).ToList();
        }

        private static string Quote(string text)
        {
            return "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }

        private static string Bool(bool value)
        {
            return value ? "true" : "false";
        }

        private static string Ids(List<Guid> ids)
        {
            return "[" + string.Join(",", ids.Select(id => Quote(id.ToString()))) + "]";
        }

        private static void Reply(HttpListenerContext context, int status, string body)
        {
            Reply(context, status, Encoding.UTF8.GetBytes(body));
        }

        private static void Reply(HttpListenerContext context, int status, byte[] body)
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }
}
