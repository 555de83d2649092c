namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.FlowCellService
{
    /// <summary>
    /// Flow cell owner as listed by the CES service. No member of it is read by the code.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class FlowcellOwner
    {
    }
}
