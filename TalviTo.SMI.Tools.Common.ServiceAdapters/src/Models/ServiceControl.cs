namespace TalviTo.SMI.Tools.Common.ServiceAdapters.Models
{
    /// <summary>
    /// Service control
    /// </summary>
    public class ServiceControl
    {
        /// <summary>
        /// Gets or sets service control mode.
        /// </summary>
        public ServiceMode Mode { get; set; }

        /// <summary>
        /// Gets or sets the Windows-registered service name.
        /// </summary>
        public string Name { get; set; }
    }
}
