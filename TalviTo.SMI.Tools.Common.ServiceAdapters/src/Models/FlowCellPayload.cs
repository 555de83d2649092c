namespace TalviTo.SMI.Tools.Common.ServiceAdapters.Models
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Payload for Loopback FileController.FlowCellULCosmxFilesReady.
    /// </summary>
    public class FlowCellPayload
    {
        /// <summary>
        /// Flow Cell Id
        /// </summary>
        public Guid FlowCellId { get; set; }

        /// <summary>
        /// File paths + Loopback application FileType.
        /// </summary>
        public List<FilePayload> Files { get; set; }

        /// <summary>
        /// Padding x direction.
        /// </summary>
        public int PaddingOffsetX { get; set; }

        /// <summary>
        /// Padding y direction.
        /// </summary>
        public int PaddingOffsetY { get; set; }
    }
}
