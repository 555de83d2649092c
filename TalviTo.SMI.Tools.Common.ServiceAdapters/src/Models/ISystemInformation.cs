namespace TalviTo.SMI.Tools.Common.ServiceAdapters.Models;

/// <summary>
/// Contract for the installed versions and environment of the instrument.
/// </summary>
public interface ISystemInformation
{
    string GetServiceEnviroment(string service);

    string GetAtoMxEnvironment();

    string GetCosMxVersion(string domain = null);
}
