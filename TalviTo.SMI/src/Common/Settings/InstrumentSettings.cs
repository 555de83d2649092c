using System.IO;
using TalviTo.SMI.Common.Environment;

namespace TalviTo.SMI.Common.Settings;

/// <summary>
/// Content of InstrumentSettings.json.
/// </summary>
public class InstrumentSettings
{
    public string InstrumentSN { get; set; }
    public string AtomxEnvironment { get; set; }
    public string MachineType { get; set; }
    public string? UpdateType { get; set; }
    public string? UpdateVersion { get; set; }
    public string? SetupVersion { get; set; }
}

public enum AtoMxEnvironment
{
    Production
}

public enum MachineType
{
    Hardware
}

public interface IInstrumentSettingsManagement
{
    InstrumentSettings? Read();
}

/// <summary>
/// Reads and writes InstrumentSettings.json in the local config folder. Read returns null with
/// Error set when the file is missing or unreadable.
/// </summary>
public class InstrumentSettingsManagement : IInstrumentSettingsManagement
{
    private readonly string filePath;

    public InstrumentSettingsManagement()
    {
        var constants = new Constants();
        filePath = Path.Combine(constants.SmiLocalDirectory, constants.ConfigDirectory, "InstrumentSettings.json");
    }

    public string Error { get; private set; }

    public InstrumentSettings? Read()
    {
        var settings = JsonSettingsFile.Read<InstrumentSettings>(filePath, out string error);
        Error = error;
        return settings;
    }

    public bool Write(InstrumentSettings settings)
    {
        bool written = JsonSettingsFile.Write(filePath, settings, out string error);
        Error = error;
        return written;
    }
}
