namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.HardwareService
{
    /// <summary>
    /// Instrument state as the Hardware service returns it; same shape as the Application
    /// service's model.
    /// </summary>
    public partial class InstrumentState : ApplicationService.InstrumentState
    {
    }

    /// <summary>
    /// Tray state as the Hardware service returns it; same shape as the Application service's
    /// model.
    /// </summary>
    public partial class TrayState : ApplicationService.TrayState
    {
    }
}
