/*
 * Answers questions about the local system: service and AtoMx environment names, the installed
 * CosMx version, the machine name, and whether a candidate version may be installed. Version
 * checks parse strings with System.Version, so malformed input throws. IsUpgradeSupported and
 * IsBootstrapperSupported record their failure message in Error.
 */
using System;
using System.Collections.Generic;
using TalviTo.SMI.Common.Settings;
using TalviTo.SMI.Common.ServiceAdapters.Models;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.Models;

public class SystemInformation : ISystemInformation
{
    private readonly IInstrumentSettingsManagement instrumentSettingsManagement;
    private readonly IVersionSettingsManagement versionSettingsManagement;

    public SystemInformation(IInstrumentSettingsManagement instrumentSettingsManagement,  
        IVersionSettingsManagement versionSettingsManagement)
    {
        this.instrumentSettingsManagement = instrumentSettingsManagement;
        this.versionSettingsManagement = versionSettingsManagement;
    }

    public string Error { get; set; }

    /// <summary>
    /// Reads the machine-level variable named SMI_ followed by the service name, so service Foo
    /// reads SMI_Foo; a null or empty value falls back to Production.
    /// </summary>
    public string GetServiceEnviroment(string service)
    {
        string environment = System.Environment.GetEnvironmentVariable($"SMI_{service}",
            EnvironmentVariableTarget.Machine);

        // If it does not exist (ie null) this is a production environment
        if (string.IsNullOrEmpty(environment))
        {
            environment = "Production";
        }

        return environment;
    }

    /// <summary>
    /// Falls back to Production only when no instrument settings are read; otherwise
    /// AtomxEnvironment is returned as stored.
    /// </summary>
    public string GetAtoMxEnvironment()
    {
        var instrumentSettings = this.instrumentSettingsManagement.Read();
        var environment = "Production";
        if (instrumentSettings is not null)
        {
            environment = instrumentSettings.AtomxEnvironment;
        }

        return environment;
    }

    /// <summary>
    /// The domain, null by default, is passed through to Read; when no settings come back the
    /// version is 0.0.0.0.
    /// </summary>
    public string GetCosMxVersion(string domain = null)
    {
        var versionSettings = this.versionSettingsManagement.Read(domain);
        var version = "0.0.0.0";
        if (versionSettings is not null)
        {
            version = versionSettings.Version;
        }

        return version;
    }

    public string GetComputerName()
    {
        return System.Environment.MachineName;
    }
    
    public UpgradeSupportResult IsUpgradeSupported(string newVersion, string cosMxVersion, 
        UpdateType updateType = UpdateType.Online, bool allowReinstall = false)
    {
        var localVersion = new Version(cosMxVersion);
        var ver = new Version(newVersion);
        var result = ver.CompareTo(localVersion);

        var upgradeSupportResult = new UpgradeSupportResult();
        
        if (result == 0)
        {
            if (allowReinstall)
            {
                upgradeSupportResult.Result = true;
                upgradeSupportResult.Type = UpgradeSupportType.REINSTALL;
            }
            else
            {
                upgradeSupportResult.Result = false;
                upgradeSupportResult.Type = UpgradeSupportType.REINSTALL;
                upgradeSupportResult.Error = $"Reinstall is not supported. " +
                                             $"The local version is the same as the {updateType} version.";
            }
        }
        else if (result < 0)
        {
            upgradeSupportResult.Result = false;
            upgradeSupportResult.Type = UpgradeSupportType.DOWNGRADE;
            upgradeSupportResult.Error = $"Downgrade is not supported. " +
                                         $"The local version is newer than the {updateType} version.";
        }
        else
        {
            upgradeSupportResult.Result = true;
            upgradeSupportResult.Type = UpgradeSupportType.UPGRADE;
        }

        Error = upgradeSupportResult.Error;
        return upgradeSupportResult;
    }

    public bool IsBootstrapperSupported(List<string> versions, string cosMxVersion, bool supportAllVersions = true)
    {
        if (supportAllVersions)
        {
            return true;
        }

        var localVersion = new Version(cosMxVersion);
        foreach (var v in versions)
        {
            var ver = new Version(v);
            if (localVersion.Major == ver.Major && localVersion.Minor == ver.Minor)
            {
                return true;
            }
        }

        Error = $"This version of the CosMx software upgrade bootstrapper does not support CosMx {localVersion}";
        return false;
    }

    public UpgradeSupportType DetermineUpgradeSupportType(string newVersion)
    {
        var localVersion = new Version(GetCosMxVersion());
        var ver = new Version(newVersion);
        var result = ver.CompareTo(localVersion);

        var type = UpgradeSupportType.UPGRADE;
        if (result == 0)
        {
            type = UpgradeSupportType.REINSTALL;
        }
        else if (result < 0)
        {
            type = UpgradeSupportType.DOWNGRADE;
        }
        else
        {
            type = UpgradeSupportType.UPGRADE;
        }

        return type;
    }
}
