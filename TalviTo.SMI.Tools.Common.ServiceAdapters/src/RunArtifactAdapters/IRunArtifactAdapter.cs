namespace TalviTo.SMI.Tools.Common.ServiceAdapters.RunArtifactAdapters
{
    /// <summary>
    /// Contract for scanning the data drive for run folders and collecting their artifact files.
    /// </summary>
    public interface IRunArtifactAdapter
    {
    }
}
