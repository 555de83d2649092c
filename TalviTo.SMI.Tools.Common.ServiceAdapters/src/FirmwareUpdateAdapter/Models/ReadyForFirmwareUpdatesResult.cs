/*
 * Starts as not ready with an empty, non-null reasons list, so callers can add reasons without
 * creating the list first.
 */
using System.Collections.Generic;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.FirmwareUpdateAdapter.Models
{
    public class ReadyForFirmwareUpdatesResult
    {
        public bool IsSystemReady { get; set; } = false;
        public List<NotReadyForFirmwareUpdateReason> NotReadyReasons { get; set; } = new List<NotReadyForFirmwareUpdateReason>();
    }
}
