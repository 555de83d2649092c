namespace TalviTo.SMI.Install.Bootstrapper.Models
{
    /// <summary>
    /// Values of the root "Method" setting. LatestVersion prints the latest version and exits;
    /// anything else opens the installer window.
    /// </summary>
    public enum BootstrapperMethodTypes
    {
        Install,
        LatestVersion
    }
}
