/*
 * Finds, starts, closes and clears data for the Chrome browser on the local machine. Paths,
 * process names and switches come from ChromeSettings, and the install path falls back to the App
 * Paths registry key. Closing uses window close messages, Process.Kill and, optionally, taskkill.
 * Each operation reports progress by raising ChromeEvent with a DoWorkState and returns false with
 * the text in Error when an exception reaches its outer catch. The cache methods treat every
 * subdirectory of UserProfilePath as a separate profile root.
 */
using System.Diagnostics;
using Microsoft.Win32;
using Microsoft.Extensions.Options;
using TalviTo.SMI.Common.ProcessManager;
using TalviTo.SMI.Common.ServiceAdapters.Events;
using TalviTo.SMI.Common.ServiceAdapters.Models;
using TalviTo.SMI.Common.RegistryAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.ChromePathFinderAdapter
{
    public class ChromePathFinderAdapter : IChromePathFinderAdapter
    {
        private readonly IProcessMgr processMgr;
        private ChromeSettings chromeSettings;
        private readonly IRegistryAdapter registryAdapter;

        public ChromePathFinderAdapter(IProcessMgr processMgr, IOptions<ChromeSettings> chromeSettings, IRegistryAdapter registryAdapter)
        {
            ChromeEvent = new BaseEvent();
            this.processMgr = processMgr;
            this.chromeSettings = chromeSettings.Value;
            this.registryAdapter = registryAdapter;
        }

        public string Error { get; set; }
        public BaseEvent ChromeEvent { get; set; }

        /// <summary>
        /// Get the installation path of Chrome if it exists
        /// </summary>
        /// <returns></returns>
        public string GetChromePath()
        {
            string chromePath = null;
            // Reads the default value (null name) of the App Paths key, trying the 32-bit view
            // first. The as string cast turns a non-string value into null.
            chromePath = registryAdapter.GetRegistryValue(RegistryHive.LocalMachine, "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\App Paths\\chrome.exe", null, RegistryView.Registry32) as string;

            // If not found look in the 64-bit registry view
            if (string.IsNullOrEmpty(chromePath))
            {
                // Returns null when neither registry view has a string value, so callers must
                // expect a missing path.
                var value = registryAdapter.GetRegistryValue(RegistryHive.LocalMachine, "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\App Paths\\chrome.exe", null, RegistryView.Registry64);
                if (value != null)
                {
                    chromePath = value as string;
                }
                else
                {
                    chromePath = null;
                }
            }

            return chromePath;
        }

        public async Task<bool> CloseChrome(bool suppressMessageEvents = false)
        {
            var work = new DoWorkState { LogEventType = LogEventType.Information };

            // Forces the Information type on every message. The suppress flag skips raising the
            // event, but the state object is still updated.
            void LogEvent(DoWorkState state, string message, bool suppress)
            {
                state.LogEventType = LogEventType.Information;
                state.Message = message;
                if (!suppress)
                {
                    ChromeEvent.TriggerEvent(state);
                }
            }

            LogEvent(work, "Closing chrome browser instances", suppressMessageEvents);
            try
            {
                foreach (var process in Process.GetProcessesByName("chrome"))
                {
                    var pname = process.ProcessName.ToLower();
                    // Picks the first configured browser name that contains the lowercased process
                    // name, for example an entry "chrome" for process "chrome". Contains is
                    // case-sensitive, and a null result means the process is left alone.
                    var matchingBrowserProcessName = chromeSettings.BrowserProcessNames.FirstOrDefault(stringToCheck => stringToCheck.Contains(pname));
                    var hWindow = process.MainWindowHandle;
                    // A process without a main window cannot be sent a close message, so a
                    // matching one is killed outright.
                    if (hWindow == IntPtr.Zero)
                    {
                        if (matchingBrowserProcessName == null)
                            continue;
                        LogEvent(work, $"Closing Chrome process ({process.Id})", suppressMessageEvents);
                        process.Kill();
                        continue;
                    }

                    var windowTitle = process.MainWindowTitle;
                    // Windowed processes are closed through their window rather than killed, and
                    // one with an empty title is skipped.
                    if (windowTitle != "" && matchingBrowserProcessName != null)
                    {
                        LogEvent(work, "Closing Chrome browser " + windowTitle, suppressMessageEvents);
                        ProcessMgr.CloseWindow(hWindow);
                    }

                }
                
                #region Shut down any chrome browsers that may still be running after closing active windows
                // With ForceCloseChrome set, taskkill /F forcibly ends every process of the
                // configured image and /T includes their child processes, covering anything still
                // running after the window closes.
                if (chromeSettings.ForceCloseChrome)
                {
                    // If there are still open windows then kill them
                    LogEvent(work, "Closing remaining Chrome processes", suppressMessageEvents);

                    var fileName = $"taskkill.exe";
                    var args = $"/F /IM {chromeSettings.ChromeImage} /T";
                    var timeout = chromeSettings.TimeOut;
                    var results = await processMgr.ExecuteShellCommand(fileName, args, timeout);
                }
                #endregion

                LogEvent(work, "All chrome browser instances closed", suppressMessageEvents);
                return true;
            }
            catch (Exception e)
            {
                Error = "Exception closing chrome. " + e.Message;
                return false;
            }
        }

        public async Task<bool> OpenChrome(string url)
        {
            // The configured executable is preferred, and the registry lookup runs only when that
            // file does not exist. The url is passed as the command-line argument, and the method
            // waits 100 ms before returning true.
            var exePath = chromeSettings.ChromeExe;
            if (!File.Exists(exePath))
            {
                exePath = GetChromePath();
            }
            Process.Start(exePath, url);
            await Task.Delay(100);

            return true;
        }

        public async Task<bool> ClearChromeCache()
        {
            var work = new DoWorkState { LogEventType = LogEventType.Information };

            void WorkEvent(DoWorkState e)
            {
                ChromeEvent.TriggerEvent(e);
            }

            work.LogEventType = LogEventType.Information;
            work.Message = "Clearing chrome browser cache";
            WorkEvent(work);

            try
            {

                // Each subdirectory is combined with CacheRelativePath to find that profile's
                // cache directory.
                var dirs = Directory.GetDirectories(chromeSettings.UserProfilePath);
                foreach (var path in dirs)
                {
                    var cacheDir = Path.Combine(path, chromeSettings.CacheRelativePath);
                    if (Directory.Exists(cacheDir))
                    {
                        try
                        {
                            // Empties the cache directory but keeps the directory itself: files
                            // are deleted first, then each subdirectory recursively.
                            var di = new DirectoryInfo(cacheDir);

                            foreach (var file in di.GetFiles())
                            {
                                file.Delete();
                            }

                            foreach (var subDirectory in di.GetDirectories())
                            {
                                subDirectory.Delete(true);
                            }

                            work.Message = "Chrome browser cache cleared for " + path;
                            WorkEvent(work);
                        }
                        catch (Exception e)
                        {
                            // A failure in one profile is reported and the loop moves on. The same
                            // state object is reused, so later messages in this call keep the
                            // Error type.
                            work.LogEventType = LogEventType.Error;
                            work.Message = "Failed to clear Chrome browser cache for " + path + ". " + e.Message;
                            WorkEvent(work);
                        }
                    }
                    else
                    {
                        work.Message = "Chrome cache path not found for " + path;
                        WorkEvent(work);
                    }
                    // Pauses one second per profile, so the total run time grows with the number
                    // of profiles.
                    await Task.Delay(1000);

                }

                return true;
            }
            catch (Exception e)
            {
                // Reached when UserProfilePath itself cannot be listed, for example when it does
                // not exist.
                Error = "Exception clearing chrome cache " + e.Message;
                return false;
            }
        }

        public async Task<bool> ClearChromeCacheAndCookies()
        {
            DoWorkState work = new DoWorkState { LogEventType = LogEventType.Information };

            work.Message = "Clearing Chrome browser cache and cookies";
            ChromeEvent.TriggerEvent(work);

            try
            {
                var dirs = Directory.GetDirectories(chromeSettings.UserProfilePath);
                foreach (var path in dirs)
                {
                    // Inside each profile's default user directory, three cache directories and
                    // two cookie stores under Network are removed. Profiles without that directory
                    // are reported and skipped.
                    var userDefaultDir = Path.Combine(path, chromeSettings.UserRelativeDefaultPath);
                    if (!Directory.Exists(userDefaultDir))
                    {
                        work.Message = "Chrome user cache and cookie path not found for " + path;
                        ChromeEvent.TriggerEvent(work);
                        continue;
                    }

                    // Cache
                    var dir1 = Path.Combine(userDefaultDir, "Cache");
                    var dir2 = Path.Combine(userDefaultDir, "Code Cache");
                    var dir3 = Path.Combine(userDefaultDir, "GPUCache");

                    // cookies
                    var dir4 = Path.Combine(userDefaultDir, "Network", "Cookies");
                    var dir5 = Path.Combine(userDefaultDir, "Network", "Extension Cookies");

                    // DeleteIfExists catches its own exceptions, so a failure on one path still
                    // lets the others be deleted. In that case this method still returns true, and
                    // only Error records the last failure.
                    DeleteIfExists(dir1);
                    DeleteIfExists(dir2);
                    DeleteIfExists(dir3);
                    DeleteIfExists(dir4);
                    DeleteIfExists(dir5);

                    await Task.Delay(500);
                }

                return true;
            }
            catch (Exception e)
            {
                Error = "Exception clearing Chrome cache and cookies: " + e.Message;
                work.LogEventType = LogEventType.Information;
                work.Message = Error;
                // The failure is logged as Information with ShowMessageToUser set to false, not
                // flagged as an error.
                work.ShowMessageToUser = false;
                ChromeEvent.TriggerEvent(work);
                return false;
            }
        }

        /// <summary>
        /// Handles a file or a directory at the path, deleting directories with their contents. A
        /// path that is neither is ignored without an event.
        /// </summary>
        private void DeleteIfExists(string path)
        {
            var work = new DoWorkState { LogEventType = LogEventType.Information };

            try
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                    work.Message = "Chrome user data cleared for " + path;
                    ChromeEvent.TriggerEvent(work);
                }
                else if (Directory.Exists(path))
                {
                    Directory.Delete(path, true);
                    work.Message = "Chrome user data cleared for " + path;
                    ChromeEvent.TriggerEvent(work);
                }
            }
            catch (Exception e)
            {
                Error = "Exception clearing Chrome cache and cookies: " + e.Message;
                work.LogEventType = LogEventType.Information;
                work.Message = Error;
                work.ShowMessageToUser = false;
                ChromeEvent.TriggerEvent(work);
            }
        }
    }
}
