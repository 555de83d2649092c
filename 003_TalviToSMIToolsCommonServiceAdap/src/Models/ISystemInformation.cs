namespace TalviTo.SMI.Tools.Common.ServiceAdapters.Models;

/// <summary>
/// Contract for the installed versions and environment of the instrument, and the upgrade policy.
/// </summary>
public interface ISystemInformation
{
    string GetServiceEnviroment(string service);

    string GetAtoMxEnvironment();

    string GetCosMxVersion(string domain = null);

    UpgradeSupportResult IsUpgradeSupported(string newVersion, string cosMxVersion,
        UpdateType updateType = UpdateType.Online, bool allowReinstall = false);
}
