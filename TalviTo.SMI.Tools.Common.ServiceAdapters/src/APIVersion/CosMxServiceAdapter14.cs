namespace TalviTo.SMI.Tools.Common.APIVersion
{
    /// <summary>
    /// Routes of API 1.4 and later: the same routes as 1.3.
    /// </summary>
    public class CosMxServiceAdapter14 : CosMxServiceAdapter13
    {
    }
}
