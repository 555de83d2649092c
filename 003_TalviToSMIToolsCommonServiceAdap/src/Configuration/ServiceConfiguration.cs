using System.ServiceProcess;


namespace TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration
{
    /// <summary>
    /// Which party provides a service.
    /// </summary>
    public enum ServiceType
    {
        TalviTo,
        OEM
    }

    public enum StartupType
    {
        Manual,
        Automatic,
        Disabled
    }
}
