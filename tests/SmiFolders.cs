using System.IO;
using Xunit;

namespace TalviTo.Tests
{
    /// <summary>
    /// A temporary smi_local/SMI_HOME folder for the settings files, and the stand-ins of stubs/bin
    /// first on PATH keeping their state (services, firewall rules, boards, monitored folders) in
    /// that folder's "state". The test classes share the "SMI folders" collection with the other
    /// tests that set these variables, so they do not run at the same time.
    /// </summary>
    public abstract class SmiFolders : IDisposable
    {
        protected readonly string Local = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        protected readonly string State;

        protected SmiFolders()
        {
            State = Path.Combine(Local, "state");
            Directory.CreateDirectory(Path.Combine(Local, "config"));
            Directory.CreateDirectory(State);
            TestEnvironment.StubBinFirstOnPath();
            System.Environment.SetEnvironmentVariable("smi_local", Local);
            System.Environment.SetEnvironmentVariable("SMI_HOME", Local);
            System.Environment.SetEnvironmentVariable("STUB_BIN_STATE", State);
        }

        public void Dispose()
        {
            System.Environment.SetEnvironmentVariable("smi_local", null);
            System.Environment.SetEnvironmentVariable("SMI_HOME", null);
            System.Environment.SetEnvironmentVariable("STUB_BIN_STATE", null);
            Directory.Delete(Local, true);
        }

        /// <summary>A state file of the stand-ins, one entry a line (none when it is missing).</summary>
        protected string[] StateLines(string relativePath)
        {
            string file = Path.Combine(State, relativePath);
            return File.Exists(file) ? File.ReadAllLines(file) : new string[0];
        }
    }
}
