namespace TalviTo.SMI.Common.Environment;

public interface IConstants
{
    string SmiHomeDirectory { get; }
    string SmiLocalDirectory { get; }
    string ConfigDirectory { get; }
    string DataDirectory { get; }
}

/// <summary>
/// The well-known SMI folders: the install root from SMI_HOME and the local (settings and data)
/// root from smi_local. A variable that is not set falls back to the program's own folder, so
/// creating this never throws.
/// </summary>
public class Constants : IConstants
{
    public string SMI_HOME_ENV { get; } = "SMI_HOME";
    public string SmiHomeDirectory { get; } = FromEnvironment("SMI_HOME");
    public string SmiLocalDirectory { get; } = FromEnvironment("smi_local");
    public string ConfigDirectory { get; } = "config";
    public string DataDirectory { get; } = "data";

    private static string FromEnvironment(string variable)
    {
        string value = global::System.Environment.GetEnvironmentVariable(variable);
        return string.IsNullOrEmpty(value) ? AppDomain.CurrentDomain.BaseDirectory : value;
    }
}
