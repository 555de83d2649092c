using System.Threading.Tasks;
using TalviTo.SMI.Common.Environment;
using TalviTo.SMI.Common.ServiceAdapters.Events;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.LocalConfigDependencyAdapter;

/// <summary>
/// Contract for the local configuration files the instrument depends on: distortion correction and tray configurations.
/// </summary>
public interface ILocalConfigDependencyAdapter
{
    IConstants EnvironmentConstants { get; set; }

    string Error { get; set; }

    BaseEvent LocalConfigDependencyEvent { get; set; }

    Task<bool> IsDistortionCorrectionInPlace();

    Task<bool> IsDistortionCorrectionDataPresent(string rootPath);

    Task<string> LocateArchivedDistortionCorrectionResult();

    Task RestoreArchivedDistortionCorrectionResult(string sourcePath);

    Task HandleTrayConfigurations();

    Task<bool> HandleTrayScanAreaConfigurationFile(string scanAreaFilePath);
}
