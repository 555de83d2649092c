namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.HardwareService
{
    /// <summary>
    /// Instrument state as the Hardware service returns it; same shape as the Application
    /// service's model.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class InstrumentState : ApplicationService.InstrumentState
    {
    }

    /// <summary>
    /// Tray state as the Hardware service returns it; same shape as the Application service's
    /// model.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class TrayState : ApplicationService.TrayState
    {
    }
}
