namespace TalviTo.SMI.Tools.Common.ServiceAdapters.Models
{
    /// <summary>
    /// Payload for API FileController.AnalysisDataFileUploaded WebHook
    /// </summary>
    public class ADSFilePayload
    {
        /// <summary>
        /// File path.
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// Channel id
        /// </summary>
        public int ChannelId { get; set; }
    }
}
