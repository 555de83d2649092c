namespace TalviTo.SMI.Tools.Common.ServiceAdapters.Models
{
    /// <summary>
    /// File payload for Loopback FileController.FlowCellULShareFilesReady.
    /// </summary>
    public class FilePayload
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
