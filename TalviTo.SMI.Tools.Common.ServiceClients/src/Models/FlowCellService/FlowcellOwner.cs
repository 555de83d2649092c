namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.FlowCellService
{
    /// <summary>
    /// Flow cell owner as listed by the CES service. No member of it is read by the code.
    /// </summary>
    public partial class FlowcellOwner
    {
    }
}
