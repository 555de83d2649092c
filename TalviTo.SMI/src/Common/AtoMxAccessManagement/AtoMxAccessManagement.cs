using System.IO;
using TalviTo.SMI.Common.Environment;
using TalviTo.SMI.Common.Settings;

namespace TalviTo.SMI.Common.AtoMxAccessManagement;

/// <summary>
/// Cloud identity connection settings.
/// </summary>
public class AtoMxAccessManagementSettings
{
    public string Authority { get; set; }
    public string ClientId { get; set; }
}

public interface IAtoMxAccessManagement
{
    string Error { get; }
    string GetConfigurationFilePath();
    bool Write(AtoMxAccessManagementSettings settings);
    AtoMxAccessManagementSettings Read();
}

/// <summary>
/// Stores AtoMxAccessManagementSettings.json in the local config folder. Read returns null and
/// Write false, with Error set, on failure.
/// </summary>
public class AtoMxAccessManagement : IAtoMxAccessManagement
{
    public string Error { get; private set; }

    public string GetConfigurationFilePath()
    {
        // A new Constants is made on every call, so the environment is read afresh and a changed
        // smi_local applies to the next Read or Write.
        var constants = new Constants();
        return Path.Combine(constants.SmiLocalDirectory, constants.ConfigDirectory, "AtoMxAccessManagementSettings.json");
    }

    public bool Write(AtoMxAccessManagementSettings settings)
    {
        bool written = JsonSettingsFile.Write(GetConfigurationFilePath(), settings, out string error);
        // Overwritten on every call, so Error describes only the latest Read or Write.
        Error = error;
        return written;
    }

    public AtoMxAccessManagementSettings Read()
    {
        var settings = JsonSettingsFile.Read<AtoMxAccessManagementSettings>(GetConfigurationFilePath(), out string error);
        Error = error;
        return settings;
    }
}
