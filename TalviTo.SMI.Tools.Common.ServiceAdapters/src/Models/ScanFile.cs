namespace TalviTo.SMI.Tools.Common.ServiceAdapters.Models
{
    using TalviTo.SMI.Tools.Common.ServiceClients.Models;
    using ApplicationService = TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService;

    /// <summary>
    /// Scan file. Created by parsing on disk file path.
    /// </summary>
    public class ScanFile
    {
        /// <summary>
        /// Flow cell slot.
        /// </summary>
        public int Slot { get; set; }

        /// <summary>
        /// Flow cell channel.
        /// </summary>
        public int Channel { get; set; }

        /// <summary>
        /// Loopback File Type.
        /// </summary>
        public ApplicationService.FileTypeEnums FileType { get; set; }

        /// <summary>
        /// File name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// File Path.
        /// </summary>
        public string FilePath { get; set; }
    }
}
