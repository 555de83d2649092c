using System.IO;
using TalviTo.SMI.Common.Environment;

namespace TalviTo.SMI.Common.Settings;

/// <summary>
/// Root of MicrosoftUpdates.json. The updates are installed in the order the file lists them.
/// </summary>
public class MicrosoftUpdates
{
    public Dictionary<string, MicrosoftUpdate> Updates { get; set; } = new Dictionary<string, MicrosoftUpdate>();
}

/// <summary>
/// One OS patch (.msu) or .NET runtime installer.
/// </summary>
public class MicrosoftUpdate
{
    public string Name { get; set; }
    public string Url { get; set; }
    public string Version { get; set; }
    public MicrosoftUpdateType Type { get; set; }
    public string? RuntimeName { get; set; }
    public bool CheckSumEnforce { get; set; }
    public string CheckSum { get; set; }
    public string CheckSumAlgorithm { get; set; }
    public bool AlreadyInstalled { get; set; }
}

public enum MicrosoftUpdateType
{
    OsUpdate,
    RuntimeUpdate
}

public interface IMicrosoftUpdatesManagement
{
    string Error { get; }
    string GetConfigurationFilePath();
    MicrosoftUpdates? ReadConfigurationFile(string filePath);
}

/// <summary>
/// Loads MicrosoftUpdates.json from the folder it is given, by default the local config folder.
/// </summary>
public class MicrosoftUpdatesManagement : IMicrosoftUpdatesManagement
{
    private readonly string directory;

    public MicrosoftUpdatesManagement(string? directory = null)
    {
        var constants = new Constants();
        this.directory = directory ?? Path.Combine(constants.SmiLocalDirectory, constants.ConfigDirectory);
    }

    public string Error { get; private set; }

    public string GetConfigurationFilePath()
    {
        return Path.Combine(directory, "MicrosoftUpdates.json");
    }

    public MicrosoftUpdates? Read()
    {
        return ReadConfigurationFile(GetConfigurationFilePath());
    }

    public MicrosoftUpdates? ReadConfigurationFile(string filePath)
    {
        var updates = JsonSettingsFile.Read<MicrosoftUpdates>(filePath, out string error);
        Error = error;
        return updates;
    }
}
