/*
 * Contract for matching scan files on disk with database records for flow cells. It finds scan
 * folders and files for a run, reads a file's channel and slot from its path, and counts total and
 * ready pyramids. It also lists database files and on-disk files missing from the database, and
 * decides whether a flow cell can leave its awaiting-scan-files state. ScanAssemblyCompletePayload
 * builds a payload from scan files, padding and scan-area points.
 */
using TalviTo.SMI.Tools.Common.ServiceAdapters.Models;
using TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService;
using System;
using System.Collections.Generic;
using System.Drawing;
using File = TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService.File;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.FileServiceAdapter
{
    public interface IFileServiceAdapter
    {
        string Message { get; set; }
        ScanAssemblyCompletePayload ScanAssemblyCompletePayload(Guid flowCellId, List<ScanFile> scanFiles, ScanPadding padding, List<PointF> scanArea);
        int DetermineScanFileOnDiskChannelId(string filePath);
        int DetermineScanFileOnDiskSlot(string filePath, FileTypeEnums fileType);
        List<string> ScanFoldersOnDisk(Guid? runId, FileTypeEnums fileType);
        List<ScanFile> ScanFilesOnDisk(Guid? runId, string folder, FileTypeEnums fileType, int? slot);
        int NumberOfTotalPyramids(List<FlowCell> flowCells, FileTypeEnums fileType);
        int NumberOfPyramidsReady(List<FlowCell> flowCells, FileTypeEnums fileType);
        bool AreAllPyramidsReady(List<FlowCell> flowCells, FileTypeEnums fileType);
        List<File> DetermineScanFilesInDatabase(FlowCell flowCell, FileTypeEnums fileType);
        List<ScanFile> DetermineMissingDatabaseScanFiles(FlowCell flowCell, FileTypeEnums fileType);
        ScanFilesReadyResult CanMoveFromAwaitingScanFiles(FlowCell flowCell, FileTypeEnums fileType, string appStateParent);
    }
}
