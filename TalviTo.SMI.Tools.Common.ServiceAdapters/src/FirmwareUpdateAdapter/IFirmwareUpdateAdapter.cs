namespace TalviTo.SMI.Tools.Common.ServiceAdapters.FirmwareUpdateAdapter
{
    /// <summary>
    /// Contract for updating the SMI board and control board firmware.
    /// </summary>
    public interface IFirmwareUpdateAdapter
    {
    }
}
