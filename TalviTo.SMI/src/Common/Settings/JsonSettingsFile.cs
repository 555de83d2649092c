using System.IO;
using Newtonsoft.Json;

namespace TalviTo.SMI.Common.Settings;

/// <summary>
/// Reads and writes one settings object as an indented JSON file. Failures never throw: Read
/// returns null and Write false, with the reason in error.
/// </summary>
internal static class JsonSettingsFile
{
    public static T? Read<T>(string filePath, out string error) where T : class
    {
        error = null;
        try
        {
            if (!File.Exists(filePath))
            {
                error = $"File {filePath} does not exist.";
                return null;
            }

            T? settings = JsonConvert.DeserializeObject<T>(File.ReadAllText(filePath));
            if (settings is null)
            {
                error = $"File {filePath} is empty.";
            }
            return settings;
        }
        catch (Exception e)
        {
            error = $"Failed to read {filePath}. {e.Message}";
            return null;
        }
    }

    public static bool Write<T>(string filePath, T settings, out string error)
    {
        error = null;
        try
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(filePath)));
            File.WriteAllText(filePath, JsonConvert.SerializeObject(settings, Formatting.Indented));
            return true;
        }
        catch (Exception e)
        {
            error = $"Failed to write {filePath}. {e.Message}";
            return false;
        }
    }
}
