using System.IO;
using TalviTo.SMI.Common.Environment;

namespace TalviTo.SMI.Common.Settings;

/// <summary>
/// One release group of setupgroups.json: the instruments (by serial number) that may install
/// Version, and the setup version that goes with it.
/// </summary>
public class SetupGroup
{
    public string Version { get; set; }
    public string SetupVersion { get; set; }
    public List<string> SerialNumbers { get; set; } = new List<string>();
}

public interface ISetupGroupsManagement
{
    string Error { get; }
    string GetConfigurationFilePath();
    string? GetLatestBySerialNumber(string filePath, string serialNumber);
    IEnumerable<SetupGroup>? GetGroupsBySerialNumber(string filePath, string serialNumber);
}

/// <summary>
/// Reads setupgroups.json (a list of setup groups) from the local config folder.
/// </summary>
public class SetupGroupsManagement : ISetupGroupsManagement
{
    public string Error { get; private set; }

    public string GetConfigurationFilePath()
    {
        var constants = new Constants();
        return Path.Combine(constants.SmiLocalDirectory, constants.ConfigDirectory, "setupgroups.json");
    }

    /// <summary>
    /// The highest version among the groups that list the serial number; null with Error set
    /// when there is none.
    /// </summary>
    public string? GetLatestBySerialNumber(string filePath, string serialNumber)
    {
        return GetGroupsBySerialNumber(filePath, serialNumber)?.Last().Version;
    }

    /// <summary>
    /// The groups that list the serial number, oldest version first; null with Error set when
    /// the file can't be read or no group lists it.
    /// </summary>
    public IEnumerable<SetupGroup>? GetGroupsBySerialNumber(string filePath, string serialNumber)
    {
        var groups = JsonSettingsFile.Read<List<SetupGroup>>(filePath, out string error);
        Error = error;
        if (groups is null)
        {
            return null;
        }

        try
        {
            var matching = groups.Where(g => g.SerialNumbers != null && g.SerialNumbers.Contains(serialNumber, StringComparer.OrdinalIgnoreCase))
                .OrderBy(g => System.Version.Parse(g.Version))
                .ToList();
            if (matching.Count == 0)
            {
                Error = $"No setup group found for serial number {serialNumber}.";
                return null;
            }
            return matching;
        }
        catch (Exception e)
        {
            Error = $"Invalid version in {filePath}. {e.Message}";
            return null;
        }
    }
}
