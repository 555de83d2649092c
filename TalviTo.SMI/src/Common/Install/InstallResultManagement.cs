using System.IO;
using TalviTo.SMI.Common.Environment;
using TalviTo.SMI.Common.Settings;

namespace TalviTo.SMI.Common.Install;

/// <summary>
/// Writes install_result.json to the local config folder.
/// </summary>
public class InstallResultManagement
{
    public string Error { get; private set; }

    public bool Write(InstallResult installResult)
    {
        var constants = new Constants();
        // The path is rebuilt from the environment on each call; Error keeps only the last write's
        // message.
        string filePath = Path.Combine(constants.SmiLocalDirectory, constants.ConfigDirectory, "install_result.json");
        bool written = JsonSettingsFile.Write(filePath, installResult, out string error);
        Error = error;
        return written;
    }
}
