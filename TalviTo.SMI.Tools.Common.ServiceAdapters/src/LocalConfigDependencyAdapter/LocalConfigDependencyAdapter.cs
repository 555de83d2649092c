/*
 * Checks, restores and stages on-disk configuration for distortion correction and tray setups,
 * building every path from the environment constants plus the injected settings.
 * IsDistortionCorrectionDataPresent is the shared test that a directory holds a file for each
 * configured pattern, and the active-config check, the archive search and the restore all go
 * through it. The archive search returns a path that the restore can take as its source. Tray
 * handling renames an existing local tray configuration directory aside and copies a scan area
 * file into the home config tray directory, reporting through LocalConfigDependencyEvent and
 * Error.
 */
using System.Threading.Tasks;
using Microsoft.Extensions.Options;
using System.IO;
using System.Linq;
using System;
using System.Collections.Generic;
using TalviTo.SMI.Common.Environment;
using TalviTo.SMI.Common.ServiceAdapters.Events;
using TalviTo.SMI.Common.ServiceAdapters.Models;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.LocalConfigDependencyAdapter;

public class LocalConfigDependencyAdapter : ILocalConfigDependencyAdapter
{
    public readonly LocalConfigDependencySettings LocalConfigSettings;

    public IConstants EnvironmentConstants { get; set; }

    /// <summary>
    /// Starts with a new Constants instance for path roots; the property is settable, so another
    /// IConstants can be swapped in before any path is built.
    /// </summary>
    public LocalConfigDependencyAdapter(IOptions<LocalConfigDependencySettings> localSettings)
    {
        LocalConfigSettings = localSettings.Value;
        EnvironmentConstants = new Constants();
        LocalConfigDependencyEvent = new BaseEvent();
    }

    public string Error { get; set; }

    public BaseEvent LocalConfigDependencyEvent { get; set; }

    public async Task<bool> IsDistortionCorrectionInPlace()
    {
        var targetPath = Path.Combine(EnvironmentConstants.SmiLocalDirectory, EnvironmentConstants.ConfigDirectory,
            LocalConfigSettings.DistortionCorrectionDirectory);
        return await IsDistortionCorrectionDataPresent(targetPath);
    }

    /// <summary>
    /// Returns true only when every search pattern matches at least one file directly in rootPath,
    /// with subdirectories ignored; a missing directory gives false and an empty pattern list gives
    /// true. For example, with patterns *.a and *.b, a directory holding only x.a yields false.
    /// </summary>
    public async Task<bool> IsDistortionCorrectionDataPresent(string rootPath)
    {
        var dirInfo = new DirectoryInfo(rootPath);
        if (!dirInfo.Exists)
        {
            return false;
        }

        var result = true;
        foreach (var fileSearch in LocalConfigSettings.DistortionCorrectionFileSearchStrings)
        {
            var files = dirInfo.EnumerateFiles(fileSearch, SearchOption.TopDirectoryOnly).ToList();
            // The &= keeps a single false for the rest of the loop, though every remaining pattern
            // is still enumerated.
            result &= files.Any();
        }

        return result;
    }

    /// <summary>
    /// Finds the most recent result
    /// </summary>
    /// <returns>
    /// Path to the result or empty string if one cannot be found
    /// </returns>
    public async Task<string> LocateArchivedDistortionCorrectionResult()
    {
        var resultPath = "";
        var dataDir = Path.Combine(EnvironmentConstants.SmiLocalDirectory, EnvironmentConstants.DataDirectory);
        var dataDirInfo = new DirectoryInfo(dataDir);
        if (dataDirInfo.Exists)
        {
            // Only directories directly under the data directory whose names match the search
            // pattern are considered, newest LastWriteTimeUtc first; if the newest lacks one of
            // the files but the second newest has them all, the second is returned.
            var dirsMostRecentToOldest = dataDirInfo
                .EnumerateDirectories(LocalConfigSettings.DistortionCorrectionResultSearchString)
                .OrderByDescending(t => t.LastWriteTimeUtc).ToList();
            if (dirsMostRecentToOldest.Any())
            {
                foreach (var resultDir in dirsMostRecentToOldest)
                {
                    if (await IsDistortionCorrectionDataPresent(resultDir.FullName))
                    {
                        resultPath = resultDir.FullName;
                        break;
                    }
                }
            }
        }

        return resultPath;
    }

    /// <summary>
    /// Validates sourcePath in order: null or empty throws ArgumentException, while a missing
    /// directory or one failing the pattern check throws InvalidOperationException. Only the first
    /// match of each pattern is copied into the config distortion correction directory, which is
    /// created on demand.
    /// </summary>
    public async Task RestoreArchivedDistortionCorrectionResult(string sourcePath)
    {
        if (string.IsNullOrEmpty(sourcePath))
        {
            throw new ArgumentException("Target path is empty.");
        }

        var sourceDir = new DirectoryInfo(sourcePath);
        if (!sourceDir.Exists)
        {
            throw new InvalidOperationException(
                "Target path does not exist. Cannot restore distortion correction files.");
        }

        if (!await IsDistortionCorrectionDataPresent(sourcePath))
        {
            throw new InvalidOperationException(
                "Distortion correction files not present at target path. Cannot restore distortion correction files.");
        }

        foreach (var fileSearch in LocalConfigSettings.DistortionCorrectionFileSearchStrings)
        {
            var file = sourceDir
                .EnumerateFiles(fileSearch, SearchOption.TopDirectoryOnly)
                .FirstOrDefault();
            if (file is not null)
            {
                var destDir = Path.Combine(EnvironmentConstants.SmiLocalDirectory, EnvironmentConstants.ConfigDirectory,
                    LocalConfigSettings.DistortionCorrectionDirectory);
                if (!Directory.Exists(destDir))
                {
                    Directory.CreateDirectory(destDir);
                }

                var destFile = Path.Combine(destDir, file.Name);
                // CopyTo without overwrite throws IOException when the destination already holds a
                // file of that name, and files copied for earlier patterns stay in place.
                file.CopyTo(destFile);
            }
        }
    }

    /// <summary>
    /// Renames SmiLocalDirectory/TrayConfigurationsDirectory to the same path with _old appended,
    /// and does nothing when that directory is absent; MoveTo throws IOException if the _old
    /// directory already exists.
    /// </summary>
    public async Task HandleTrayConfigurations()
    {
        // Backup any existing tray configuration directory
        DirectoryInfo trayConfigurations = new DirectoryInfo(Path.Combine(EnvironmentConstants.SmiLocalDirectory,
            LocalConfigSettings.TrayConfigurationsDirectory));
        if (trayConfigurations.Exists)
        {
            // Append the "_old" suffix to the existing directory
            string trayConfigurationsBackup = trayConfigurations.FullName + "_old";
            trayConfigurations.MoveTo(trayConfigurationsBackup);
        }
    }

    /// <summary>
    /// Copies the scan area file into SmiHomeDirectory/ConfigDirectory/TrayConfigurationsDirectory,
    /// a different root from the one HandleTrayConfigurations renames. A missing source sets Error,
    /// raises an ERROR event and returns false, while an existing destination file is kept,
    /// reported as INFO and still counts as success. Exceptions set Error without raising an event.
    /// </summary>
    public async Task<bool> HandleTrayScanAreaConfigurationFile(string scanAreaFilePath)
    {
        var doWorkState = new DoWorkState()
        {
            LogEventType = LogEventType.INFO
        };
        
        doWorkState.LogEventType = LogEventType.INFO;

        doWorkState.Message = "Copying new tray scan area configuration file";
        // The same DoWorkState instance is changed and sent again for each later event.
        LocalConfigDependencyEvent.TriggerEvent(doWorkState);

        try
        {
            // Return false if the file being copied does not exist
            if (!File.Exists(scanAreaFilePath))
            {
                Error = "Tray scan area configuration file does not exist. " + scanAreaFilePath;
                
                doWorkState.LogEventType = LogEventType.ERROR;
                doWorkState.Message = Error;
                LocalConfigDependencyEvent.TriggerEvent(doWorkState);
                
                return false;
            }

            DirectoryInfo smiHomeTrayConfigDir =
                new DirectoryInfo(Path.Combine(EnvironmentConstants.SmiHomeDirectory,
                    EnvironmentConstants.ConfigDirectory,
                    LocalConfigSettings.TrayConfigurationsDirectory));

            // If no destination directory exists, create it
            if (!smiHomeTrayConfigDir.Exists)
            {
                smiHomeTrayConfigDir.Create();
            }

            // Only copy if the file doesn't exist
            string destFilePath = smiHomeTrayConfigDir.FullName + "\\" + Path.GetFileName(scanAreaFilePath);
            if (!File.Exists(destFilePath))
            {
                File.Copy(scanAreaFilePath, destFilePath, false);
            }
            else
            {
                doWorkState.LogEventType = LogEventType.INFO;
                doWorkState.Message = "Tray scan area configuration file already exists. " + destFilePath;
                LocalConfigDependencyEvent.TriggerEvent(doWorkState);
            }
            

            return true;
        }
        catch (Exception ex)
        {
            Error = "Exception copying new tray scan area configuration file. " + ex.Message;
            return false;
        }
    }
}
