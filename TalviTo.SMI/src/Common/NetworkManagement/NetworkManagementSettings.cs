namespace TalviTo.SMI.Common.NetworkManagement;

/// <summary>
/// Section "NetworkManagementSettings" of the settings; it has no keys yet.
/// </summary>
public class NetworkManagementSettings
{
}
