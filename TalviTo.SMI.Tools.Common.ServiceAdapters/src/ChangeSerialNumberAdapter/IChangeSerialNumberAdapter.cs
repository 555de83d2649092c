/*
 * Contract for changing the instrument serial number: a format check, the update itself, an Error
 * text for failures and an event for progress.
 */
using TalviTo.SMI.Tools.Common.ServiceAdapters.Events;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.ChangeSerialNumberAdapter;

public interface IChangeSerialNumberAdapter
{
    string Error { get; set; }

    ChangeSerialNumberEvent ChangeSerialNumberEvent { get; set; }
    
    Task<bool> UpdateSerialNumber(string serialNumber);    

    bool IsMatch(string serialNumber);
    
}
