namespace TalviTo.SMI.Tools.Common.ServiceAdapters.Models
{
    /// <summary>
    /// Padding offset.
    /// </summary>
    public class ScanPadding
    {
        /// <summary>
        /// X Padding
        /// </summary>
        public int XOffsetPx { get; set; }

        /// <summary>
        /// Y Padding
        /// </summary>
        public int YOffsetPx { get; set; }
    }
}
