namespace TalviTo.SMI.Tools.Common.ServiceAdapters.FirmwareUpdateAdapter.Models
{
    /// <summary>
    /// Why the system is not ready for a firmware update: a service that must be stopped is running.
    /// </summary>
    public enum NotReadyForFirmwareUpdateReason
    {
        SystemServiceRunning,
        TelemetryServiceRunning,
        HardwareServiceRunning
    }

    /// <summary>
    /// Whether the firewall rule for the SMI board update is in place.
    /// </summary>
    public enum FirewallRuleStatus
    {
        Present,
        NotPresent,
        CommandError
    }

    public enum SMIBoardType
    {
        SMI_Fluidics,
        SMI_Optics
    }
}
