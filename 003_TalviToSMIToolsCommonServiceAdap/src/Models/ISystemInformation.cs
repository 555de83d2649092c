using System.Collections.Generic;
using TalviTo.SMI.Common.ServiceAdapters.Models;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.Models;

/// <summary>
/// Contract for the installed versions and environment of the instrument, and the upgrade policy.
/// </summary>
public interface ISystemInformation
{
    string Error { get; set; }

    string GetServiceEnviroment(string service);

    string GetAtoMxEnvironment();

    string GetCosMxVersion(string domain = null);

    string GetComputerName();

    UpgradeSupportResult IsUpgradeSupported(string newVersion, string cosMxVersion,
        UpdateType updateType = UpdateType.Online, bool allowReinstall = false);

    bool IsBootstrapperSupported(List<string> versions, string cosMxVersion, bool supportAllVersions = true);

    UpgradeSupportType DetermineUpgradeSupportType(string newVersion);
}
