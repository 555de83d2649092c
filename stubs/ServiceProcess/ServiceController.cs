// Stand-in for Windows' service control manager as part 003 calls it (System.ServiceProcess's
// ServiceController), which Mono does not implement; written from part 003's calls, and built in
// its place where the build is not on Windows. It keeps no state of its own: a service is the file
// that the sc.exe and powershell.exe (New-Service) stand-ins of stubs/bin keep for it under
// $STUB_BIN_STATE/services (default ${TMPDIR:-/tmp}/stub-bin-state), key=value lines of which the
// "state=" line is its status (stopped, running). No program is run: Start and Stop set that line.
// A service that is not in the list throws InvalidOperationException, as on Windows.
using System.IO;
using System.Linq;
using System.Threading;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Stopped = 1,
        StartPending = 2,
        Running = 4
    }

    /// <summary>Thrown by WaitForStatus when the service has not reached the status in time.</summary>
    public class TimeoutException : SystemException
    {
        public TimeoutException(string message) : base(message)
        {
        }
    }

    public class ServiceController
    {
        public ServiceController()
        {
        }

        public ServiceController(string name)
        {
            ServiceName = name;
        }

        public string ServiceName { get; set; }

        private static string Folder
        {
            get
            {
                string state = Environment.GetEnvironmentVariable("STUB_BIN_STATE");
                string temp = Environment.GetEnvironmentVariable("TMPDIR");
                return Path.Combine(string.IsNullOrEmpty(state) ? Path.Combine(string.IsNullOrEmpty(temp) ? "/tmp" : temp, "stub-bin-state") : state, "services");
            }
        }

        private string[] Lines()
        {
            string file = Path.Combine(Folder, ServiceName);
            if (!File.Exists(file))
            {
                throw new InvalidOperationException($"Service {ServiceName} was not found on computer '.'.");
            }
            return File.ReadAllLines(file);
        }

        /// <summary>Read from the service's file at each use.</summary>
        public ServiceControllerStatus Status =>
            (ServiceControllerStatus)Enum.Parse(typeof(ServiceControllerStatus), Lines().Last(l => l.StartsWith("state=")).Substring(6), true);

        private void SetStatus(ServiceControllerStatus status)
        {
            var lines = Lines().Where(l => !l.StartsWith("state=")).Concat(new[] { "state=" + status.ToString().ToLowerInvariant() });
            File.WriteAllLines(Path.Combine(Folder, ServiceName), lines);
        }

        public void Start() => SetStatus(ServiceControllerStatus.Running);

        public void Stop() => SetStatus(ServiceControllerStatus.Stopped);

        public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
        {
            var end = DateTime.UtcNow + timeout;
            while (Status != desiredStatus)
            {
                if (DateTime.UtcNow >= end)
                {
                    throw new TimeoutException($"Service {ServiceName} did not reach {desiredStatus} within {timeout}.");
                }
                Thread.Sleep(250);
            }
        }

        /// <summary>Status is read at each use, so there is nothing to refresh.</summary>
        public void Refresh()
        {
        }

        public static ServiceController[] GetServices() =>
            Directory.Exists(Folder) ? Directory.GetFiles(Folder).Select(f => new ServiceController(Path.GetFileName(f))).ToArray() : new ServiceController[0];
    }
}
