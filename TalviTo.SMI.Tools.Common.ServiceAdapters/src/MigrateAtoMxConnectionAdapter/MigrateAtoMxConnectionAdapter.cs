/*
 * Migrates AtoMx connection settings from the Identity service's appsettings JSON into the store
 * behind IAtoMxAccessManagement. Migrate loads the configured section from the Identity file, then
 * writes it when the target file is missing or when its Authority or ClientId is null or empty,
 * and leaves a valid target untouched. Each step is reported through MigrateAtoMxConnectionEvent,
 * and an exception is captured in Error.
 */
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Options;
using System.IO;
using System;
using TalviTo.SMI.Common.AtoMxAccessManagement;
using TalviTo.SMI.Common.ServiceAdapters.Models;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Events;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.MigrateAtoMxConnectionAdapter;

public class MigrateAtoMxConnectionAdapter : IMigrateAtoMxConnectionAdapter
{
    private readonly IAtoMxAccessManagement _atoMxAccessManagement;
    /// <summary>
    /// Holds the Identity settings path and section name; inside Migrate a local of the same name
    /// holds the settings read back from the store instead.
    /// </summary>
    private readonly AtoMxConnectionSettings atoMxConnectionSettings;

    public MigrateAtoMxConnectionAdapter(IAtoMxAccessManagement atoMxAccessManagement,
        IOptions<AtoMxConnectionSettings> atoMxConnectionSettings)
    {
        _atoMxAccessManagement = atoMxAccessManagement;
        this.atoMxConnectionSettings = atoMxConnectionSettings.Value;
        MigrateAtoMxConnectionEvent = new MigrateAtoMxConnectionEvent();
    }

    public string Error { get; set; }
    
    public MigrateAtoMxConnectionEvent MigrateAtoMxConnectionEvent { get; set; }

    /// <summary>
    /// Returns false only when a Write call fails or an exception is thrown. A valid existing file
    /// leaves the result true, and so does one that cannot be read, the latter with an ERROR event.
    /// Exceptions set Error but raise no event.
    /// </summary>
    public async Task<bool> Migrate()
    {
        var doWorkState = new DoWorkState()
        {
            LogEventType = LogEventType.INFO
        };
        
        doWorkState.LogEventType = LogEventType.INFO;

        doWorkState.Message = "Migrating AtoMx connection settings";
        MigrateAtoMxConnectionEvent.TriggerEvent(doWorkState);

        try
        {
            var migrationSuccessful = true;
            var valuesAreValid = true;

            // When the Identity file is missing, this default-constructed object is what gets
            // written if the target file is also missing or invalid.
            var identitySettings = new AtoMxAccessManagementSettings();
            
            if (File.Exists(atoMxConnectionSettings.IdentityAppSettingsPath))
            {
                var builder = new ConfigurationBuilder()
                    .AddJsonFile(atoMxConnectionSettings.IdentityAppSettingsPath);

                var configurationRoot = builder.Build();
                
                // Binds the section named by AtoMxConnectionSection to
                // AtoMxAccessManagementSettings through the configuration binder.
                identitySettings = configurationRoot.GetSection(atoMxConnectionSettings.AtoMxConnectionSection)
                    .Get<AtoMxAccessManagementSettings>();
            }
            else
            {
                doWorkState.LogEventType = LogEventType.WARN;
                doWorkState.Message = "Identity service appSettings file does not exist";
                MigrateAtoMxConnectionEvent.TriggerEvent(doWorkState);
            }

            // The target path comes from the access management component, not from the injected
            // settings.
            if (!File.Exists(_atoMxAccessManagement.GetConfigurationFilePath()))
            {
                doWorkState.LogEventType = LogEventType.INFO;
                doWorkState.Message = "AtoMx connection settings file does not exist. " +
                                      "Migrating settings from Identity service.";
                MigrateAtoMxConnectionEvent.TriggerEvent(doWorkState);
                    
                migrationSuccessful = _atoMxAccessManagement.Write(identitySettings);
                if (!migrationSuccessful)
                {
                    doWorkState.LogEventType = LogEventType.ERROR;
                    doWorkState.Message = _atoMxAccessManagement.Error;
                    MigrateAtoMxConnectionEvent.TriggerEvent(doWorkState);
                }
            }
            else
            {
                doWorkState.LogEventType = LogEventType.WARN;
                doWorkState.Message = "AtoMx connection settings file already exists";
                MigrateAtoMxConnectionEvent.TriggerEvent(doWorkState);

                // A null result from Read is treated as an unreadable file: only an ERROR event is
                // raised and no write is attempted.
                var atoMxConnectionSettings = _atoMxAccessManagement.Read();
                if (atoMxConnectionSettings is not null)
                {
                    // Both fields are checked before deciding, so each invalid field gets its own
                    // WARN event before the single write.
                    if (string.IsNullOrEmpty(atoMxConnectionSettings.Authority))
                    {
                        doWorkState.LogEventType = LogEventType.WARN;
                        doWorkState.Message =
                            "AtoMx connection settings file already exists but 'Authority' value is invalid";
                        MigrateAtoMxConnectionEvent.TriggerEvent(doWorkState);

                        valuesAreValid = false;
                    }

                    if (string.IsNullOrEmpty(atoMxConnectionSettings.ClientId))
                    {
                        doWorkState.LogEventType = LogEventType.WARN;
                        doWorkState.Message =
                            "AtoMx connection settings file already exists but 'ClientId' value is invalid";
                        MigrateAtoMxConnectionEvent.TriggerEvent(doWorkState);

                        valuesAreValid = false;
                    }

                    // In this case, the settings exist, but contain invalid values so we will migrate the settings.
                    if (!valuesAreValid)
                    {
                        doWorkState.LogEventType = LogEventType.WARN;
                        doWorkState.Message = "AtoMx connection settings exists but has invalid values. " +
                                              "Migrating settings from Identity service.";
                        MigrateAtoMxConnectionEvent.TriggerEvent(doWorkState);

                        // Writes the Identity settings; a false result makes the method return
                        // false and forwards the component's Error as an ERROR event.
                        migrationSuccessful = _atoMxAccessManagement.Write(identitySettings);
                        if (!migrationSuccessful)
                        {
                            doWorkState.LogEventType = LogEventType.ERROR;
                            doWorkState.Message = _atoMxAccessManagement.Error;
                            MigrateAtoMxConnectionEvent.TriggerEvent(doWorkState);
                        }
                    }
                }
                else
                {
                    doWorkState.LogEventType = LogEventType.ERROR;
                    doWorkState.Message = "AtoMx connection settings file already exists, " +
                                          "but failed to read settings";
                    MigrateAtoMxConnectionEvent.TriggerEvent(doWorkState);
                }
            }

            return migrationSuccessful;
        }
        catch (Exception ex)
        {
            Error = "Exception migrating AtoMx connection settings. " + ex.Message;
            return false;
        }
    }
}
