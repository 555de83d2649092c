using System.Threading.Tasks;
using TalviTo.SMI.Common.ServiceAdapters.Events;
using TalviTo.SMI.Common.ServiceAdapters.Models;
using TalviTo.SMI.Tools.Common.ServiceAdapters.FirmwareUpdateAdapter.Models;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.FirmwareUpdateAdapter
{
    /// <summary>
    /// Contract for updating the SMI board and control board firmware.
    /// </summary>
    public interface IFirmwareUpdateAdapter
    {
        string Error { get; set; }
        BaseEvent FirmwareUpdateEvent { get; set; }
        void TriggerEvent(string msg, LogEventType logEventType);
        bool IsHardwareEnvironment();
        ReadyForFirmwareUpdatesResult SystemReadyForFirmwareUpdate();
        Task<FirewallRuleStatus> IsFirewallOpenForSMIBoardUpdate();
        Task<bool> OpenFirewallForSMIBoardUpdate();
        string GetDefaultSMIBoardImageLocation();
        Task<SMIBoardVersions> GetSMIBoardVersions();
        Task<bool> UpdateSMIBoard(SMIBoardType board);
        Task<bool> ForceUpdateSMIBoard(SMIBoardType board, string imagePath);
        Task<bool> ValidateSMIBoardImage(string imagePath);
        Task<bool> UpdateControlBoardFirmware();
    }
}
