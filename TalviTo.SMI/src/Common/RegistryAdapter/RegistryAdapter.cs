using Microsoft.Win32;

namespace TalviTo.SMI.Common.RegistryAdapter;

public interface IRegistryAdapter
{
    bool SetRegistryValue(RegistryHive hive, string subKey, string name, object value, RegistryView view);
    object? GetRegistryValue(RegistryHive hive, string subKey, string? name, RegistryView view);
}

/// <summary>
/// Reads and writes registry values in the given hive and 32/64-bit view. Failures return
/// false or null.
/// </summary>
public class RegistryAdapter : IRegistryAdapter
{
    public bool SetRegistryValue(RegistryHive hive, string subKey, string name, object value, RegistryView view)
    {
        try
        {
            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(hive, view))
            using (RegistryKey key = baseKey.CreateSubKey(subKey))
            {
                key.SetValue(name, value);
            }
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// A null name reads the key's default value.
    /// </summary>
    public object? GetRegistryValue(RegistryHive hive, string subKey, string? name, RegistryView view)
    {
        try
        {
            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(hive, view))
            using (RegistryKey? key = baseKey.OpenSubKey(subKey))
            {
                return key?.GetValue(name);
            }
        }
        catch (Exception)
        {
            return null;
        }
    }
}
