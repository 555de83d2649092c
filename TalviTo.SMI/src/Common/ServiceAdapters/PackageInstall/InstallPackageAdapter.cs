using System.IO;
using TalviTo.SMI.Common.ProcessManager;

namespace TalviTo.SMI.Common.ServiceAdapters.PackageInstall;

public interface IInstallPackageAdapter
{
    string Error { get; }
    bool ExtractPackage(string localPackageFile);
}

public interface IZipAdapter
{
    string Error { get; }
    bool Extract(string archiveFile, string destination);
}

public interface IEncryptionAdapter
{
}

/// <summary>
/// Package decryption; the packages handled so far are not encrypted.
/// </summary>
public class EncryptionAdapter : IEncryptionAdapter
{
}

/// <summary>
/// Extracts an archive with the 7-Zip command line program (7z, looked up on PATH).
/// </summary>
public class SevenZipAdapter : IZipAdapter
{
    private readonly IProcessMgr processMgr;

    public SevenZipAdapter(IProcessMgr processMgr)
    {
        this.processMgr = processMgr;
    }

    public string Error { get; private set; }

    public bool Extract(string archiveFile, string destination)
    {
        var result = processMgr.ExecuteShellCommand("7z", $"x -y \"-o{destination}\" \"{archiveFile}\"", -1).GetAwaiter().GetResult();
        if (result.ExitCode != 0)
        {
            Error = $"Failed to extract {archiveFile} (ExitCode={result.ExitCode}) {result.Output}";
            return false;
        }
        return true;
    }
}

/// <summary>
/// Extracts an update package into a folder named after it, beside it.
/// </summary>
public class InstallPackageAdapter : IInstallPackageAdapter
{
    private readonly IZipAdapter zipAdapter;

    public InstallPackageAdapter(IZipAdapter zipAdapter)
    {
        this.zipAdapter = zipAdapter;
    }

    public string Error { get; private set; }

    public bool ExtractPackage(string localPackageFile)
    {
        if (!File.Exists(localPackageFile))
        {
            Error = $"Package file '{localPackageFile}' not found.";
            return false;
        }

        string destination = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(localPackageFile)), Path.GetFileNameWithoutExtension(localPackageFile));
        if (!zipAdapter.Extract(localPackageFile, destination))
        {
            Error = zipAdapter.Error;
            return false;
        }
        return true;
    }
}
