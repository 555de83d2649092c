namespace TalviTo.SMI.Install.Bootstrapper.Configuration
{
    /// <summary>
    /// Root keys of the configuration, set in appsettings.json or on the command line
    /// ("--Method LatestVersion", "--Quiet true").
    /// </summary>
    public class RootSettings
    {
        public string? Method { get; set; }
        public bool Quiet { get; set; }
    }
}
