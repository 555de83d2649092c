namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService
{
    /// <summary>
    /// Fault details of an ErrorPayload. No member of it is read by the code.
    /// </summary>
    public partial class FaultData
    {
    }
}
