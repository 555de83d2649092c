/*
 * Holds the bootstrapper's general options as plain settable properties with initial values, so a
 * key missing from the section keeps its default. The nested FormSettings and the Instructions
 * dictionary are created at construction, so they start out non-null. Apart from the fake
 * switches, the other members carry timeouts, the update type, the TLS script and the setup and
 * browser options.
 */
using System.Collections.Generic;

namespace TalviTo.SMI.Install.Bootstrapper.Configuration
{
    /// <summary>
    /// General behaviour of the bootstrapper, bound from the "GeneralSettings" section. The Fake*
    /// and UseFake* members only matter to the fake adapter or the fake install.
    /// </summary>
    public class GeneralSettings
    {
        public bool UseFakeBootstrapperAdapter { get; set; }
        /// <summary>
        /// The default is 30 seconds. Nothing here checks the range, so a zero or negative value is
        /// passed on as it is.
        /// </summary>
        public int HttpRequestTimeoutSeconds { get; set; } = 30;
        public int BackgroundWorkerTimeoutSeconds { get; set; } = 30;
        public bool ShowEvents { get; set; } = true;
        public bool OverrideLock { get; set; }
        public bool AutoCloseOnSuccess { get; set; }
        /// <summary>
        /// This is a free string defaulting to "prod", not the UpdateType enum of the service
        /// adapters, and no value is checked here.
        /// </summary>
        public string UpdateType { get; set; } = "prod";
        /// <summary>
        /// Being created up front keeps FormSettings' own defaults (dialog shown, window centred)
        /// when the section leaves it out.
        /// </summary>
        public FormSettings FormSettings { get; set; } = new FormSettings();

        /// <summary>
        /// Keyed by InstructionType names.
        /// </summary>
        public Dictionary<string, Instruction> Instructions { get; set; } = new Dictionary<string, Instruction>();

        public bool UseFakeInstall { get; set; }
        public int FakeInstallResult { get; set; }
        public string TLSConfigScriptPath { get; set; } = "";
        public string TLSConfigScriptArgs { get; set; } = "";
        /// <summary>
        /// The timeout is 120 seconds by default. The script path and arguments default to empty
        /// strings rather than null.
        /// </summary>
        public int TLSConfigTimeout { get; set; } = 120;

        public bool UseFakeFailPreInstallation { get; set; }
        public bool UseFakeFailPostInstallation { get; set; }
        public bool UseFakeFailGetLatestVersion { get; set; }
        public bool UseFakeFailApplyUpdates { get; set; }
        public bool UseFakeLocalApplyUpdates { get; set; }
        public bool UseFakeStopServices { get; set; }
        public bool UseFakeStartServices { get; set; }
        public bool FakeNetworkDisconnected { get; set; }
        public int FakeDelayMilliseconds { get; set; }
        public string FakeLatestVersion { get; set; } = "0.0.0.0";
        public string DefaultSetupUri { get; set; } = "";
        public bool LaunchBrowser { get; set; }
        public string CosMxUrl { get; set; } = "";
    }
}
