/*
 * Changes the instrument serial number in two places: the instrument settings file, through
 * InstrumentSettingsManagement, and the SQLite database, through the database adapter.
 * UpdateSerialNumber runs the file step first and touches the database only if that step succeeds,
 * stopping the CosMx services around the database write. Failures come back as a false result with
 * the text in the shared Error property, and the file step also raises them through
 * ChangeSerialNumberEvent.
 */
using System.Text.RegularExpressions;
using Microsoft.Extensions.Options;
using TalviTo.SMI.Common.ServiceAdapters.Models;
using TalviTo.SMI.Common.Settings;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration;
using TalviTo.SMI.Tools.Common.ServiceAdapters.DatabaseAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Events;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Models;
using TalviTo.SMI.Tools.Common.ServiceAdapters.WindowsServiceAdapter;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.ChangeSerialNumberAdapter;

public class ChangeSerialNumberAdapter : IChangeSerialNumberAdapter
{
    private readonly IWindowsServiceAdapter windowsServiceAdapter;
    private readonly IDatabaseAdapter databaseAdapter;
    private readonly ConnectionSettings connectionSettings;

    public ChangeSerialNumberAdapter(IWindowsServiceAdapter windowsServiceAdapter, IDatabaseAdapter databaseAdapter, IOptions<ConnectionSettings> connectionSettings)
    {
        this.windowsServiceAdapter = windowsServiceAdapter;
        this.databaseAdapter = databaseAdapter;
        this.connectionSettings = connectionSettings.Value;

        ChangeSerialNumberEvent = new ChangeSerialNumberEvent();
    }

    /// <summary>
    /// Not cleared on success, so its text is meaningful only after a method has returned false.
    /// </summary>
    public string Error { get; set; }
    
    public ChangeSerialNumberEvent ChangeSerialNumberEvent { get; set; }

    public async Task<bool> UpdateSerialNumber(string serialNumber)
    {
        try
        {            
            var result = UpdateConfigurationFile(serialNumber);            
            if (result)
            {
                // The database write runs with the services stopped, and they are started again
                // whether the write succeeded or not.
                var serviceControl = new ServiceControl();
                serviceControl.Mode = ServiceMode.Stop;
                windowsServiceAdapter.ToggleCosMxServices(serviceControl);

                result = await databaseAdapter.UpdateCgsDeviceSerialNumber(connectionSettings.SqlLiteConnection, serialNumber);
                if (!result)
                {                    
                    Error = databaseAdapter.Error;
                }

                serviceControl.Mode = ServiceMode.Start;
                windowsServiceAdapter.ToggleCosMxServices(serviceControl);
            }

            return result;
        }
        catch (Exception e)
        {
            // Exceptions from any step, including the service toggles, end here as a false result.
            Error = "Exception updating serial number. " + e.Message;
            return false;
        }
    }

    public bool IsMatch(string serialNumber)
    {
        // Example: "2401H1234" matches as year 24, month 01, H and four digits, while "2413H1234"
        // fails because the month group allows only 01 to 12. The second pattern accepts
        // "2401HB123".
        string regexPattern = @"^\d{2}(0[1-9]|1[0-2])H\d{4}$";
        string regexPattern2 = @"^\d{2}(0[1-9]|1[0-2])HB\d{3}$";

        if (Regex.IsMatch(serialNumber, regexPattern))
        {
            return true;
        }

        if (Regex.IsMatch(serialNumber, regexPattern2))
        {
            return true;
        }

        Error = "Invalid serial number. Must be in the one of the following formats: YYMMHNNNN or YYMMHBNNN.";
        return false;
    }

    private bool UpdateConfigurationFile(string serialNumber)
    {
        var work = new DoWorkState { LogEventType = LogEventType.Information };
        work.LogEventType = LogEventType.Information;
        work.Message = $"Updating InstrumentSettings.json file";
        ChangeSerialNumberEvent.TriggerEvent(work);

        var settingsMgr = new InstrumentSettingsManagement();

        // A null result forwards the manager's error in the event but leaves this class's Error
        // unchanged.
        var settings = settingsMgr.Read();
        if (settings == null)
        {
            work.LogEventType = LogEventType.Error;
            work.Message = settingsMgr.Error;
            ChangeSerialNumberEvent.TriggerEvent(work);
            return false;
        }

        if (IsMatch(serialNumber))
        {            
            // Since $ in .NET also matches before a final newline, "2401H1234\n" passes IsMatch,
            // so this removes that whitespace before the value is saved.
            serialNumber = Regex.Replace(serialNumber, @"\s+", "");
            settings.InstrumentSN = serialNumber;
            if (!settingsMgr.Write(settings))
            {
                work.LogEventType = LogEventType.Error;
                work.Message = settingsMgr.Error;
                ChangeSerialNumberEvent.TriggerEvent(work);
                return false;
            }

            return true;
        }

        // Reached when IsMatch rejected the number, so Error already holds the format message that
        // is sent here.
        work.LogEventType = LogEventType.Error;
        work.Message = Error;
        ChangeSerialNumberEvent.TriggerEvent(work);
        return false;
        
    }
}
