namespace TalviTo.SMI.Install.Bootstrapper.Configuration
{
    /// <summary>
    /// Switches for the steps made after the updates are applied.
    /// </summary>
    public class PostInstallSettings
    {
        public bool ApplyTrayScanAreaConfigurationFile { get; set; }
        public bool HealthMonitorOptInOutExecute { get; set; }
        public bool AtoMxConnectionSettingsMigrate { get; set; }
        public bool CreateCgsDatabaseIndexes { get; set; }
    }
}
