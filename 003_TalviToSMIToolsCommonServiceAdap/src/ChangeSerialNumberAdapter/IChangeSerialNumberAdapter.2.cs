using TalviTo.SMI.Tools.Common.ServiceAdapters.Events;
using System.Threading.Tasks;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.ChangeSerialNumberAdapter
{
    /// <summary>
    /// Contract for changing the instrument serial number. IsMatch is synchronous.
    /// </summary>
    public interface IChangeSerialNumberAdapter
    {
        string Error { get; set; }
        ChangeSerialNumberEvent ChangeSerialNumberEvent { get; set; }
        Task<bool> UpdateSerialNumber(string serialNumber);
        bool IsMatch(string serialNumber);
    }
}
