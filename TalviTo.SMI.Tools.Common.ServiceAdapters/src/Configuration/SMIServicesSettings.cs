/*
 * Configuration classes for the managed Windows services: a string-keyed set of service entries,
 * plus the timing and retry values used when waiting on the services or stopping them.
 */
using TalviTo.SMI.Tools.Common.ServiceClients;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration;

public class SMIServicesSettings
{
    public Dictionary<string, SMIWindowsService> Services { get; set; }
    /// <summary>
    /// These defaults apply when configuration omits a value. For example, health waits default to
    /// 20 attempts with a delay of 1000, and stops allow up to 5 retries spaced 5 seconds apart.
    /// </summary>
    public int WaitForServiceHealthDelay { get; set; } = 1000;
    public int WaitForServiceHealthAttempts { get; set; } = 20;
    public int WaitForServiceIdleDelay { get; set; } = 1000;
    public int WaitForServiceIdleAttempts { get; set; } = 20;
    public int WaitForServiceTimeoutSeconds { get; set; } = 120;
    public int MaxServiceStopRetries { get; set; } = 5;
    public int DelayBetweenServiceStopRetriesSeconds { get; set; } = 5;
    public HardwareDriverSysSettings HardwareDriverSysSettings { get; set; } = new HardwareDriverSysSettings();
    
}

public class SMIWindowsService
{
    public string Name { get; set; }
    public string WindowsServiceName { get; set; }
    public string BaseUrl { get; set; }
    public string ApiScope { get; set; }
    public bool CheckHealth { get; set; }
    public bool AssumeRunning { get; set; }
    /// <summary>
    /// Start and stop positions are separate values, so the two sequences can be configured
    /// independently.
    /// </summary>
    public int StartOrder { get; set; }
    public int StopOrder { get; set; }
    public string Version { get; set; } = "0.0.0.0";
    public bool Healthy { get; set; }
    public string State { get; set; }
    public string FilePath { get; set; }
    public ServiceType Type { get; set; }
    public StartupType StartupType { get; set; }
    public string ExeName { get; set; }   
}    
