using System.IO;
using TalviTo.SMI.Common.Environment;

namespace TalviTo.SMI.Common.Settings;

/// <summary>
/// The telemetry opt-in flag.
/// </summary>
public class HealthMonitoring
{
    public bool TelemetryEnabled { get; set; }
}

public interface IHealthMonitoringSettingsManagement
{
    bool Write(HealthMonitoring healthMonitoring);
    HealthMonitoring Read();
}

/// <summary>
/// Stores HealthMonitoring.json in the local config folder. Read returns null when the file is
/// missing or unreadable.
/// </summary>
public class HealthMonitoringSettingsManagement : IHealthMonitoringSettingsManagement
{
    private readonly string filePath;

    public HealthMonitoringSettingsManagement()
    {
        var constants = new Constants();
        filePath = Path.Combine(constants.SmiLocalDirectory, constants.ConfigDirectory, "HealthMonitoring.json");
    }

    public bool Write(HealthMonitoring healthMonitoring)
    {
        return JsonSettingsFile.Write(filePath, healthMonitoring, out _);
    }

    public HealthMonitoring Read()
    {
        return JsonSettingsFile.Read<HealthMonitoring>(filePath, out _);
    }
}
