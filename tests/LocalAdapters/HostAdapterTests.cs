/*
 * Exercises the certificate, registry and Chrome adapters against the real certificate store,
 * registry, processes and file system of the machine running the tests. The static constructor
 * calls UseTestRegistry once, before any test method reads or writes ChromeKey. Each test creates
 * real state for the adapter to find: a certificate in the CurrentUser My store, a chrome.exe App
 * Paths value, a running process, or profile folders under the TempFolder base's Folder.
 * Machine-wide state is removed in finally blocks, so a failing assertion does not leave it behind
 * for later tests. Chrome builds a fresh ChromePathFinderAdapter from the settings each test
 * passes in.
 */
using System.Diagnostics;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Extensions.Options;
using Microsoft.Win32;
using TalviTo.SMI.Common.ProcessManager;
using TalviTo.SMI.Common.RegistryAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.CertificateAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.ChromePathFinderAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration;
using Xunit;

namespace TalviTo.Tests.LocalAdapters
{
    /// <summary>
    /// The certificate store, the registry, processes and browser profile folders of this machine.
    /// The registry's chrome.exe key is the one the browser sign-in test sets, so the class runs in
    /// the "SMI folders" collection with it.
    /// </summary>
    [Collection("SMI folders")]
    public class HostAdapterTests : TempFolder
    {
        /// <summary>
        /// The key's default value holds the browser path; the Chrome test writes it under
        /// LocalMachine in the 64-bit view and deletes the whole key afterwards.
        /// </summary>
        private const string ChromeKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\chrome.exe";

        // A self-signed certificate without its key, subject "CN=LocalAdapters Test", valid until 2126.
        private const string TestCertificate =
            "MIICGDCCAYGgAwIBAgIULMzck9vxBtiFuH0kZ1P2KMS7sNwwDQYJKoZIhvcNAQELBQAwHTEbMBkGA1UEAwwSTG9jYWxBZGFwdGVycyBUZXN0MC" +
            "AXDTI2MTIxMzE1MDgzOVoYDzIxMjYxMTE5MTUwODM5WjAdMRswGQYDVQQDDBJMb2NhbEFkYXB0ZXJzIFRlc3QwgZ8wDQYJKoZIhvcNAQEBBQAD" +
            "gY0AMIGJAoGBAKYM/+5mpnE/GN8O5FJ1IIoOcE0YUk6bcuAVVALxTTSnTmJAYdzpUp8qxK8l+7uBct0KcYfpKb/Ap+/2cAXhnidLesmvgM570T" +
            "jl1wIHUutRYOVGeRA9u+qlkHuxOR8FQzofscNuaWeLVdDzplWTxQUl+QjmUq57vPuLRUq/IWiPAgMBAAGjUzBRMB0GA1UdDgQWBBRVOJwk8/0i" +
            "82uAfbeURIt1p2eZkzAfBgNVHSMEGDAWgBRVOJwk8/0i82uAfbeURIt1p2eZkzAPBgNVHRMBAf8EBTADAQH/MA0GCSqGSIb3DQEBCwUAA4GBAC" +
            "LZXdQ29/ug2Kw1jQcZio+r/r3HVq4di+7PigDBmlrzyF6eZVHcWRCuO7O4cdAKYLY8tPPNBeI2D3JHfkBXSN5GIr6O4LdO9SutmMqa1/3Jilbj" +
            "A/iPsEQJ0Bx6ZyNTRTJcbV+fEDqYvoIvnH+Xr1ZpkGsC0iQ+NFXB28iW1LF8";

        static HostAdapterTests()
        {
            // A static constructor runs once, before the first instance is created, so
            // UseTestRegistry has been applied before any test method touches ChromeKey.
            TestEnvironment.UseTestRegistry();
        }

        /// <summary>
        /// Each call pairs a real ProcessMgr and RegistryAdapter with the given settings, so a test
        /// can vary ChromeExe, BrowserProcessNames or the profile paths on their own.
        /// </summary>
        private ChromePathFinderAdapter Chrome(ChromeSettings settings) => new ChromePathFinderAdapter(new ProcessMgr(), Options.Create(settings), new RegistryAdapter());

        [Fact]
        public void Certificate_IsFoundInItsStoreBySubject()
        {
            // certificate.Subject is used as the Match below, so the lookup compares against
            // exactly the subject the store will report.
            var certificate = new X509Certificate2(Convert.FromBase64String(TestCertificate));
            var adapter = new CertificateAdapter(Options.Create(new CertificateSettings
            {
                Certificates = new Dictionary<string, Certificate>
                {
                    ["Instrument"] = new Certificate { Name = "CosMx", Match = certificate.Subject, StoreName = "My", StoreLocation = StoreLocation.CurrentUser },
                    ["Cgs"] = new Certificate { Name = "CGS", Match = "No such certificate", StoreName = "My", StoreLocation = StoreLocation.CurrentUser },
                }
            }));
            // Before the certificate is installed, the entry looked up by its Name "CosMx" (not by
            // its dictionary key "Instrument") gives null, and Error says "defined but not
            // installed" rather than the "not defined" checked later.
            Assert.Null(adapter.GetCertificate("CosMx"));
            Assert.Contains("defined but not installed", adapter.Error);

            // Disposing the store closes it after the add, and the adapter then opens the store
            // itself.
            using (var store = new X509Store(StoreName.My, StoreLocation.CurrentUser))
            {
                store.Open(OpenFlags.ReadWrite);
                store.Add(certificate);
            }
            try
            {
                Assert.Equal("CN=LocalAdapters Test", adapter.GetCertificate("CosMx").Subject);
                // "CGS" matches nothing, so only one of the two configured entries resolves; the
                // Issuer equals the Subject because the certificate is self-signed.
                Assert.Equal(certificate.Subject, Assert.Single(adapter.GetCertificates()).Issuer);
                // "Other" is not a Name in the settings, so Error changes to the "not defined"
                // text.
                Assert.Null(adapter.GetCertificate("Other"));
                Assert.Contains("not defined", adapter.Error);
            }
            finally
            {
                // Removal sits in finally so the CurrentUser store does not keep the certificate
                // when an assertion above fails.
                using (var store = new X509Store(StoreName.My, StoreLocation.CurrentUser))
                {
                    store.Open(OpenFlags.ReadWrite);
                    store.Remove(certificate);
                }
            }
        }

        [Fact]
        public async Task Chrome_IsFoundInTheRegistry_AndOpenedWithTheUrl()
        {
            string chrome = Path.Combine(Folder, "chrome");
            // The script writes its first argument to a sibling file with ".url" appended, which
            // is how the test sees the URL the adapter launched it with.
            File.WriteAllText(chrome, "#!/bin/sh\necho \"$1\" > \"$0.url\"\n");
            // The script needs execute permission before the adapter can start it; WaitForExit
            // makes sure chmod has finished first.
            Process.Start("chmod", $"+x \"{chrome}\"").WaitForExit();
            var registry = new RegistryAdapter();
            // A null value name sets the key's default value to the script path.
            Assert.True(registry.SetRegistryValue(RegistryHive.LocalMachine, ChromeKey, null, chrome, RegistryView.Registry64));
            try
            {
                // ChromeExe names a file that does not exist, so the path returned must come from
                // the registry value instead.
                var adapter = Chrome(new ChromeSettings { ChromeExe = Path.Combine(Folder, "not-installed.exe") });
                Assert.Equal(chrome, adapter.GetChromePath());

                Assert.True(await adapter.OpenChrome("http://127.0.0.1/sign-in"));
                // The script may still be running when OpenChrome completes, so the test polls up
                // to 50 times at 100 ms, about 5 seconds, for its output file.
                for (int i = 0; i < 50 && !File.Exists(chrome + ".url"); i++)
                {
                    await Task.Delay(100);
                }
                Assert.Equal("http://127.0.0.1/sign-in", File.ReadAllText(chrome + ".url").Trim());
            }
            finally
            {
                using (var machine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
                {
                    // Passing false means cleanup does not throw when the key is already gone.
                    machine.DeleteSubKeyTree(ChromeKey, false);
                }
            }
            // With the key deleted and no ChromeExe configured, no browser path is expected.
            Assert.Null(Chrome(new ChromeSettings()).GetChromePath());
        }

        [Fact]
        public async Task CloseChrome_EndsTheConfiguredBrowserProcesses()
        {
            // A program whose process is named "chrome": a copy of sleep.
            string chrome = Path.Combine(Folder, "chrome");
            // Copying sleep gives a process named "chrome"; the settings list "chrome.exe", and
            // the test expects CloseChrome to find it under that name.
            File.Copy("/bin/sleep", chrome);
            Process.Start("chmod", $"+x \"{chrome}\"").WaitForExit();
            // sleep 60 outlives the 5-second wait below, so an exit within that time can only come
            // from CloseChrome.
            using (var browser = Process.Start(chrome, "60"))
            {
                var adapter = Chrome(new ChromeSettings { BrowserProcessNames = { "chrome.exe" } });
                Assert.True(await adapter.CloseChrome());
                Assert.True(browser.WaitForExit(5000));
            }
        }

        [Fact]
        public async Task ChromeCacheAndCookies_AreClearedInEveryProfile()
        {
            // Profiles are the subfolders of Folder; the cache path and the default profile folder
            // are resolved relative to each of them.
            var settings = new ChromeSettings { UserProfilePath = Folder, CacheRelativePath = Path.Combine("Default", "Cache"), UserRelativeDefaultPath = "Default" };
            string cache = Path.Combine(Folder, "user1", "Default", "Cache");
            string cookies = Path.Combine(Folder, "user1", "Default", "Network", "Cookies");
            Directory.CreateDirectory(Path.Combine(cache, "data"));
            File.WriteAllText(Path.Combine(cache, "index"), "");
            Directory.CreateDirectory(Path.GetDirectoryName(cookies));
            File.WriteAllText(cookies, "");
            // user2 has no Default folder, so clearing must cope with a profile that has neither
            // cache nor cookies.
            Directory.CreateDirectory(Path.Combine(Folder, "user2"));
            var adapter = Chrome(settings);

            // ClearChromeCache is expected to empty the Cache folder but keep it, and to leave
            // Cookies alone; the combined call below removes the folder itself and the Cookies
            // file.
            Assert.True(await adapter.ClearChromeCache());
            Assert.True(Directory.Exists(cache));
            Assert.Empty(Directory.EnumerateFileSystemEntries(cache));
            Assert.True(File.Exists(cookies));

            Assert.True(await adapter.ClearChromeCacheAndCookies());
            Assert.False(Directory.Exists(cache));
            Assert.False(File.Exists(cookies));

            // A profile root that does not exist makes clearing report false instead of throwing.
            Assert.False(await Chrome(new ChromeSettings { UserProfilePath = Path.Combine(Folder, "absent") }).ClearChromeCache());
        }
    }
}
