/*
 * Contract for disk space checks: list DiskSpace entries, test a named drive against a percent
 * value that defaults to 0.5f, and format byte counts with a default F1 format.
 */
using TalviTo.SMI.Common.ServiceAdapters.Events;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.DiskSpaceServiceAdapter
{
    public interface IDiskSpaceServiceAdapter
    {
        string Error { get; set; }
        BaseEvent DiskEvent { get; set; }
        string FormatBytes(long bytes, string decimalFormat = "F1");
        Task<List<DiskSpace>> DiskSpaceChecker();
        bool IsDiskSpaceLow(string driveName, float percent = 0.5f);
    }
}
