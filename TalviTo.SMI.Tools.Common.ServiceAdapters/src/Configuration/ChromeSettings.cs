/*
 * Settings for handling Chrome: whether to force-close it, its image and executable names, extra
 * browser process names, and cache and default profile folders given relative to a users root.
 * TimeOut has no default, so it is 0 unless configured.
 */
using System.Collections.Generic;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration
{
    public class ChromeSettings
    {
        public bool ForceCloseChrome { get; set; }

        public string ChromeImage { get; set; } = "chrome.exe";

        public string ChromeExe { get; set; } = "chrome.exe";

        public List<string> BrowserProcessNames { get; set; } = new List<string>();

        public string UserProfilePath { get; set; } = @"C:\Users";

        public string CacheRelativePath { get; set; } = @"AppData\Local\Google\Chrome\User Data\Default\Cache";

        public string UserRelativeDefaultPath { get; set; } = @"AppData\Local\Google\Chrome\User Data\Default";

        public int TimeOut { get; set; }
    }
}
