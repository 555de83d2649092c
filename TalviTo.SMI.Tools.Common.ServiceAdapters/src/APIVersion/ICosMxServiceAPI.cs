namespace TalviTo.SMI.Tools.Common.APIVersion
{
    /// <summary>
    /// Tells the installed instrument software version and the API versions that go with it.
    /// </summary>
    public interface ICosMxServiceAPI
    {
        string GetCosMxVersion();
        CosMxAPIVersion GetCosMxAPIVersion(string cosMxVersion);
        string GetDtaAPIVersion();
        string GetCesAPIVersion(string cosMxVersion);
    }
}
