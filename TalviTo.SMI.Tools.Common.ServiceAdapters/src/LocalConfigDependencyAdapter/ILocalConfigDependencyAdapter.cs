using System.Threading.Tasks;
using TalviTo.SMI.Common.ServiceAdapters.Events;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.LocalConfigDependencyAdapter;

/// <summary>
/// Contract for the local configuration files the instrument depends on: distortion correction and tray configurations.
/// </summary>
public interface ILocalConfigDependencyAdapter
{
    string Error { get; set; }

    BaseEvent LocalConfigDependencyEvent { get; set; }

    Task<bool> HandleTrayScanAreaConfigurationFile(string scanAreaFilePath);
}
