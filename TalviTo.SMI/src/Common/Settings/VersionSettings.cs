using System.IO;
using TalviTo.SMI.Common.Environment;

namespace TalviTo.SMI.Common.Settings;

/// <summary>
/// Installed instrument software version.
/// </summary>
public class VersionSettings
{
    public string Version { get; set; }
}

public interface IVersionSettingsManagement
{
    VersionSettings? Read(string? domain = null);
    string GetConfigurationPath();
}

/// <summary>
/// Reads VersionSettings.json from the install root (or from the domain's folder under it).
/// Returns null when the file is missing or unreadable.
/// </summary>
public class VersionSettingsManagement : IVersionSettingsManagement
{
    public string GetConfigurationPath()
    {
        return new Constants().SmiHomeDirectory;
    }

    public VersionSettings? Read(string? domain = null)
    {
        string filePath = Path.Combine(GetConfigurationPath(), domain ?? "", "VersionSettings.json");
        return JsonSettingsFile.Read<VersionSettings>(filePath, out _);
    }
}
