using System.IO;
using System.Net;
using System.Net.Sockets;

namespace TalviTo.Tests
{
    /// <summary>
    /// What several test classes set up alike: a free port of 127.0.0.1, the repository's stubs/bin
    /// first on PATH, and Mono's file-backed registry in a temporary folder.
    /// </summary>
    public static class TestEnvironment
    {
        public static readonly string Root = FindRoot();
        public static readonly string StubBin = Path.Combine(Root, "stubs", "bin");

        /// <summary>A port of 127.0.0.1 that nothing listens on: one the system just gave a probe.</summary>
        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>
        /// Puts stubs/bin first on PATH. Left in place for the whole run, as other tests may use the
        /// stand-ins meanwhile.
        /// </summary>
        public static void StubBinFirstOnPath()
        {
            string path = System.Environment.GetEnvironmentVariable("PATH");
            if (!path.StartsWith(StubBin + Path.PathSeparator))
            {
                System.Environment.SetEnvironmentVariable("PATH", StubBin + Path.PathSeparator + path);
            }
        }

        /// <summary>
        /// Mono keeps HKLM in files (/etc/mono/registry) and reads MONO_REGISTRY_PATH once, at its
        /// first use: every test that uses the registry calls this first.
        /// </summary>
        public static void UseTestRegistry()
        {
            if (System.Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH") == null)
            {
                System.Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "talvito-tests-registry"));
            }
        }

        private static string FindRoot()
        {
            var folder = new DirectoryInfo(AppContext.BaseDirectory);
            while (!Directory.Exists(Path.Combine(folder.FullName, "stubs", "bin")))
            {
                folder = folder.Parent;
            }
            return folder.FullName;
        }
    }
}
