using TalviTo.SMI.Install.Bootstrapper.Models;

namespace TalviTo.SMI.Install.Bootstrapper.Configuration
{
    /// <summary>
    /// Options of the installer window.
    /// </summary>
    public class FormSettings
    {
        public bool ShowUpgradeCompleteDialog { get; set; } = true;
        public WindowPosition InitialWindowPosition { get; set; } = WindowPosition.Center;
    }
}
