namespace TalviTo.SMI.Tools.Common.ServiceAdapters.RunArtifactAdapters.Models
{
    /// <summary>
    /// Which program wrote a data directory.
    /// </summary>
    public enum ArtifactTreeType
    {
        ControlCenter,
        DevApp,
        Extraneous
    }

    /// <summary>
    /// Kinds of artifacts found in a run data directory.
    /// </summary>
    public enum AtoMxArtifactTag
    {
        PreviewScan,
        SpatialProfilingRNA,
        SpatialProfilingProtein,
        Ancillary
    }
}
