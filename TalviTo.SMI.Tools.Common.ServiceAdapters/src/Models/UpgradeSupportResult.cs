namespace TalviTo.SMI.Tools.Common.ServiceAdapters.Models
{
    using TalviTo.SMI.Common.ServiceAdapters.Models;

    /// <summary>
    /// Upgrade support result
    /// </summary>
    public class UpgradeSupportResult
    {
        /// <summary>
        /// Gets or sets upgrade support type.
        /// </summary>
        public UpgradeSupportType Type { get; set; }

        /// <summary>
        /// Gets or sets result. Indicates if the test was successful.
        /// </summary>
        public bool Result { get; set; }

        /// <summary>
        /// Gets or sets error. Contains result failure description if applicable.
        /// </summary>
        public string Error { get; set; } = string.Empty;
    }
}
