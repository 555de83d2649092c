using System.IO;
using System.IO.Compression;
using TalviTo.SMI.Common.Environment;
using TalviTo.SMI.Common.ServiceAdapters.Events;

namespace TalviTo.SMI.Common.ServiceAdapters.GatherLogs;

public interface IGatherLogsAdapter
{
    BaseEvent GatherLogsEvent { get; set; }
    string Error { get; }
    Task<bool> BackupConfiguration(string destination, string serialNumber);
    Task<bool> DeletePreviousInstalls();
    bool BackupCurrentVersion(string version);
}

/// <summary>
/// Zips the local config folder for a serial number, archives the current install as
/// Backup\&lt;version&gt;.zip under the local folder, and deletes all but the newest of those
/// archives. Failures return false with Error set.
/// </summary>
public class GatherLogsAdapter : IGatherLogsAdapter
{
    private readonly Constants constants = new Constants();

    public GatherLogsAdapter()
    {
        GatherLogsEvent = new BaseEvent();
    }

    public BaseEvent GatherLogsEvent { get; set; }
    public string Error { get; private set; }

    private string BackupDirectory => Path.Combine(constants.SmiLocalDirectory, "Backup");

    public Task<bool> BackupConfiguration(string destination, string serialNumber)
    {
        return Task.Run(() =>
        {
            string configDirectory = Path.Combine(constants.SmiLocalDirectory, constants.ConfigDirectory);
            return Zip(configDirectory, Path.Combine(destination, $"{serialNumber}_config_{DateTime.Now:yyyyMMdd_HHmmss}.zip"));
        });
    }

    public bool BackupCurrentVersion(string version)
    {
        return Zip(constants.SmiHomeDirectory, Path.Combine(BackupDirectory, $"{version}.zip"));
    }

    public Task<bool> DeletePreviousInstalls()
    {
        return Task.Run(() =>
        {
            try
            {
                if (!Directory.Exists(BackupDirectory))
                {
                    return true;
                }
                foreach (FileInfo backup in new DirectoryInfo(BackupDirectory).GetFiles("*.zip").OrderByDescending(f => f.LastWriteTimeUtc).Skip(1))
                {
                    backup.Delete();
                }
                return true;
            }
            catch (Exception e)
            {
                Error = $"Failed to delete previous installs. {e.Message}";
                return false;
            }
        });
    }

    /// <summary>
    /// Zips the folder through a temporary file, so the archive may be written inside it.
    /// </summary>
    private bool Zip(string sourceDirectory, string zipFile)
    {
        string tempFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".zip");
        try
        {
            if (!Directory.Exists(sourceDirectory))
            {
                Error = $"Folder {sourceDirectory} does not exist.";
                return false;
            }
            ZipFile.CreateFromDirectory(sourceDirectory, tempFile);
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(zipFile)));
            File.Copy(tempFile, zipFile, true);
            return true;
        }
        catch (Exception e)
        {
            Error = $"Failed to back up {sourceDirectory} to {zipFile}. {e.Message}";
            return false;
        }
        finally
        {
            File.Delete(tempFile);
        }
    }
}
