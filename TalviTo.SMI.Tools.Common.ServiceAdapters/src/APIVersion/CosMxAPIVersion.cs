namespace TalviTo.SMI.Tools.Common.APIVersion
{
    /// <summary>
    /// API generations of the instrument software, in release order, so that callers can compare
    /// them with &lt; and &gt;.
    /// </summary>
    public enum CosMxAPIVersion
    {
        V11,
        V12,
        V13,
        V14,
        v4_0,
        v6x1x201150
    }
}
