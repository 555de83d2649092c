namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService
{
    /// <summary>
    /// Result posted when the tissue find scan automation is complete.
    /// </summary>
    public class TissueFindScanSetupAcquireResult : SequenceResult
    {
    }

    /// <summary>
    /// Result posted when the preview scan automation is complete.
    /// </summary>
    public class PreviewScanResult : SequenceResult
    {
    }
}
