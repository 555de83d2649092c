namespace TalviTo.SMI.Common.ServiceAdapters.GatherLogs.Configuration;

/// <summary>
/// Section "GatherLogsSettings" of the settings; it has no keys yet.
/// </summary>
public class GatherLogsSettings
{
}
