using System.IO;
using TalviTo.SMI.Common.Environment;
using TalviTo.SMI.Common.Settings;

namespace TalviTo.SMI.Common.LocalAccessManagement;

/// <summary>
/// Local access settings; it has no keys yet.
/// </summary>
public class LocalAccessSettings
{
}

public interface ILocalAccessManagement
{
}

/// <summary>
/// Reads LocalAccessSettings.json from the local config folder; defaults when it is missing or
/// unreadable, so Read never returns null.
/// </summary>
public class LocalAccessManagement : ILocalAccessManagement
{
    public LocalAccessSettings Read()
    {
        var constants = new Constants();
        string filePath = Path.Combine(constants.SmiLocalDirectory, constants.ConfigDirectory, "LocalAccessSettings.json");
        return JsonSettingsFile.Read<LocalAccessSettings>(filePath, out _) ?? new LocalAccessSettings();
    }
}
