/*
 * Reconciles the pyramidal TIFF scan images found on disk with the file records a flow cell
 * carries, for preview and tissue scans. CanMoveFromAwaitingScanFiles drives the main path. It
 * counts the expected pyramids and collects disk files by walking the run folder:
 * ScanFoldersOnDisk, then ScanFilesOnDisk, which parses each file's slot and channel from its
 * path. It then filters the flow cell's own records and classifies the result as in sync, missing
 * from disk or missing from database. In the last case it also reads the Padding.json beside the
 * first missing file and derives a scan rectangle from that image. Problems are mostly reported by
 * returning null, 0 or false and writing a reason to the shared Message property.
 */
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using TalviTo.Common.Image.Core;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Models;
using TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.Json;
using File = TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService.File;
using FilePayload = TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService.FilePayload;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.FileServiceAdapter
{
    public class FileServiceAdapter : IFileServiceAdapter
    {
        #region Private Fields

        /// <summary>
        /// Directory names that ScanFoldersOnDisk searches for at any depth under the run folder.
        /// </summary>
        private static string PreviewScanFolder = "PreviewScan";
        private static string TissueScanFolder = "TissueScan";
        /// <summary>
        /// Slot folder names must split on this into exactly three parts.
        /// </summary>
        private static string SlotFolderDelimiter = "_";
        /// <summary>
        /// Channel file names, without extension, must split on this into exactly two parts.
        /// </summary>
        private static string ChannelDelimiter1 = "_";
        /// <summary>
        /// The first part of a channel file name must split on this into a label and a single
        /// digit.
        /// </summary>
        private static string ChannelDelimiter2 = "-";

        /// <summary>
        /// Supplies RootDataDrive, the base for run folder paths; when it is null, Path.Combine
        /// gets an empty string and the run folder path becomes relative to the current directory.
        /// </summary>
        private readonly StateRecoverySettings stateRecoverySettings;

        #endregion Private Fields

        #region Public Constructors

        public FileServiceAdapter(IOptions<StateRecoverySettings> stateRecoverySettings)
        {
            // The settings object is captured once here and reused by every disk lookup.
            this.stateRecoverySettings = stateRecoverySettings.Value;
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// Last status or error text. Many methods below write it, including ones called
        /// internally, and the parsing methods do not clear it on success, so it can still hold
        /// text from an earlier call.
        /// </summary>
        public string Message { get; set; }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Returns the corners of the image left after removing the padding from both edges of each
        /// axis, in the order top-left, top-right, bottom-left, bottom-right. Example: a 1000 by
        /// 800 pyramid with XOffsetPx 10 and YOffsetPx 20 gives a 980 by 760 rectangle at (10, 20),
        /// so the corners are (10,20), (990,20), (10,780) and (990,780). Padding larger than half a
        /// side yields a negative width or height.
        /// </summary>
        public List<PointF> CalculateScanArea(string filePath, ScanPadding padding)
        {
            var pyramidTiffDimensions = new PyramidalTiffDimensions(filePath);

            // The padding is taken off both opposite edges, hence twice the offset.
            var newWidth = pyramidTiffDimensions.Width - (2 * padding.XOffsetPx);
            var newHeight = pyramidTiffDimensions.Height - (2 * padding.YOffsetPx);

            RectangleF cropRectangle = new RectangleF(padding.XOffsetPx, padding.YOffsetPx, newWidth, newHeight);

            List<PointF> polygonPoints = new List<PointF>();

            PointF topLeft = cropRectangle.Location;
            PointF topRight = new PointF(topLeft.X + cropRectangle.Width, topLeft.Y);
            PointF bottomLeft = new PointF(topLeft.X, topLeft.Y + cropRectangle.Height);
            PointF bottomRight = new PointF(bottomLeft.X + cropRectangle.Width, bottomLeft.Y);

            polygonPoints.Add(topLeft);
            polygonPoints.Add(topRight);
            polygonPoints.Add(bottomLeft);
            polygonPoints.Add(bottomRight);

            return polygonPoints;
        }

        /// <summary>
        /// Deserializes a ScanPadding from JSON, matching property names case-insensitively. It
        /// returns null, with a reason in Message, for an empty path, a missing file, or any read
        /// or parse exception.
        /// </summary>
        public ScanPadding ReadScanPaddingFile(string filePath)
        {
            try
            {
                if (string.IsNullOrEmpty(filePath))
                {
                    Message = $"Invalid file path";
                    return null;
                }
                else
                {
                    if (!System.IO.File.Exists(filePath))
                    {
                        Message = $"File does not exist";
                        return null;
                    }
                    else
                    {
                        return JsonSerializer.Deserialize<ScanPadding>(System.IO.File.ReadAllText(filePath),
                            new JsonSerializerOptions() { PropertyNameCaseInsensitive = true });
                    }
                }
            }
            catch (Exception e)
            {
                Message = e.Message;
                return null;
            }
        }

        /// <summary>
        /// Builds the assembly-complete payload from the padding offsets and polygon, adding one
        /// FilePayload per scan file, with its channel and path, in list order. padding and
        /// scanFiles are dereferenced without checks, so both must be non-null.
        /// </summary>
        public ScanAssemblyCompletePayload ScanAssemblyCompletePayload(Guid flowCellId, List<ScanFile> scanFiles,
            ScanPadding padding, List<PointF> scanArea)
        {
            ScanAssemblyCompletePayload payload = new ScanAssemblyCompletePayload()
            {
                FlowCellId = flowCellId,
                PaddingOffsetX = padding.XOffsetPx,
                PaddingOffsetY = padding.YOffsetPx,
                Files = new List<FilePayload>(),
                ScanPolygon = scanArea
            };

            foreach (var file in scanFiles)
            {
                payload.Files.Add(new FilePayload()
                {
                    ChannelId = file.Channel,
                    FilePath = file.FilePath
                });
            }

            return payload;
        }

        /// <summary>
        /// Reads the channel number from the file name and returns 0, with a reason in Message,
        /// when any check fails. The file must exist. Its name without extension must split on "_"
        /// into exactly two parts, and the first part must split on "-" into exactly two, the
        /// second being one character that parses as an int. Example:
        /// Channel-3_PreviewScanPyramid.tiff gives Channel-3 and PreviewScanPyramid, then Channel
        /// and 3, so the result is 3. Channel-12_... fails the one-character check.
        /// </summary>
        public int DetermineScanFileOnDiskChannelId(string filePath)
        {
            try
            {
                int channelNumber = 0;

                if (string.IsNullOrEmpty(filePath))
                {
                    Message = $"Invalid file path";
                    return 0;
                }
                else
                {
                    if (!System.IO.File.Exists(filePath))
                    {
                        Message = $"File does not exist";
                        return 0;
                    }
                    else
                    {
                        string fileName = Path.GetFileNameWithoutExtension(filePath);
                        if (String.IsNullOrEmpty(fileName))
                        {
                            Message = $"Failed to scan file name";
                            return 0;
                        }
                        else
                        {
                            var fileNameParts = fileName.Split(new[] { ChannelDelimiter1 }, StringSplitOptions.None);
                            if (fileNameParts == null || fileNameParts.Length != 2)
                            {
                                Message = $"Invalid channel file name";
                                return 0;
                            }
                            else
                            {
                                var channelNameParts = fileNameParts[0].Split(new[] { ChannelDelimiter2 }, StringSplitOptions.None);
                                if (channelNameParts == null || channelNameParts.Length != 2)
                                {
                                    Message = $"Invalid channel name";
                                    return 0;
                                }
                                else
                                {
                                    if (channelNameParts[1].Length != 1)
                                    {
                                        Message = $"Invalid channel tag";
                                        return 0;
                                    }
                                    else
                                    {
                                        if (!Int32.TryParse(channelNameParts[1], out channelNumber))
                                        {
                                            Message = $"Invalid channel number";
                                            return 0;
                                        }
                                        else
                                        {
                                            return channelNumber;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Message = e.Message;
                return 0;
            }
        }

        /// <summary>
        /// Reads the slot number from the name of the folder two levels above the file and returns
        /// 0, with a reason in Message, on any failure. That name must split on "_" into exactly
        /// three parts, the third exactly two characters long, and only the last character is
        /// parsed. Example: .../x_y_S4/PreviewScan/Channel-3_PreviewScanPyramid.tiff gives slot
        /// folder x_y_S4, parts x, y and S4, and slot 4.
        /// </summary>
        public int DetermineScanFileOnDiskSlot(string filePath, FileTypeEnums fileType)
        {
            try
            {
                int slotNumber = 0;

                if (string.IsNullOrEmpty(filePath))
                {
                    Message = $"Invalid file path";
                    return 0;
                }
                else
                {
                    if (!System.IO.File.Exists(filePath))
                    {
                        Message = $"File does not exist";
                        return 0;
                    }
                    else
                    {
                        string scanFolder = Path.GetDirectoryName(filePath);

                        if (String.IsNullOrEmpty(scanFolder))
                        {
                            Message = $"Failed to get scan file type folder";
                            return 0;
                        }
                        else
                        {
                            // Stepping up a second time moves from the file's own folder to its
                            // parent, the folder whose name carries the slot tag.
                            string slotFolder = Path.GetDirectoryName(scanFolder);

                            if (String.IsNullOrEmpty(slotFolder))
                            {
                                Message = $"Failed to get slot folder path";
                                return 0;
                            }
                            else
                            {
                                string slotFolderName = Path.GetFileName(slotFolder);

                                if (String.IsNullOrEmpty(slotFolderName))
                                {
                                    Message = $"Failed to get slot folder name";
                                    return 0;
                                }
                                else
                                {
                                    var slotFolderParts = slotFolderName.Split(new[] { SlotFolderDelimiter }, StringSplitOptions.None);
                                    if (slotFolderParts == null || slotFolderParts.Length != 3)
                                    {
                                        Message = $"Invalid slot folder";
                                        return 0;
                                    }
                                    else
                                    {
                                        if (slotFolderParts[2].Length != 2)
                                        {
                                            Message = $"Invalid slot tag";
                                            return 0;
                                        }
                                        else
                                        {
                                            // Only the second character of the two-character tag
                                            // is parsed; the first is not checked.
                                            var tempSlot = slotFolderParts[2].Substring(slotFolderParts[2].Length - 1);

                                            if (!Int32.TryParse(tempSlot, out slotNumber))
                                            {
                                                Message = $"Invalid slot number";
                                                return 0;
                                            }
                                            else
                                            {
                                                return slotNumber;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Message = e.Message;
                return 0;
            }
        }

        /// <summary>
        /// Lists every directory named PreviewScan or TissueScan, chosen by fileType, at any depth
        /// below the folder Run_{runId}_{machine name}_ControlCenter. A null runId leaves that
        /// segment empty, giving Run__{machine name}_ControlCenter. Returns null for any other file
        /// type or when the search throws, for instance when the run folder does not exist.
        /// </summary>
        public List<string> ScanFoldersOnDisk(Guid? runId, FileTypeEnums fileType)
        {
            var runFolderName = $"Run_{runId}_{Environment.MachineName}_ControlCenter";
            var runFolder = Path.Combine(stateRecoverySettings.RootDataDrive ?? "", runFolderName);

            try
            {
                string scanFolder;
                if (fileType == FileTypeEnums.PreviewScan)
                {
                    scanFolder = PreviewScanFolder;
                }
                else if (fileType == FileTypeEnums.TissueScan)
                {
                    scanFolder = TissueScanFolder;
                }
                else
                {
                    return null;
                }

                return Directory.GetDirectories(runFolder, scanFolder, SearchOption.AllDirectories).ToList();
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Lists the pyramid TIFFs for the file type directly in folder, not in its subfolders, and
        /// builds a ScanFile for each with slot and channel parsed from its path. Only files whose
        /// slot equals slot are kept, and a null slot matches none. A file whose slot cannot be
        /// parsed gets 0 and writes its reason to Message. Returns null for other file types or
        /// when listing throws.
        /// </summary>
        public List<ScanFile> ScanFilesOnDisk(Guid? runId, string folder, FileTypeEnums fileType, int? slot)
        {
            var runFolderName = $"Run_{runId}_{Environment.MachineName}_ControlCenter";
            var runFolder = Path.Combine(stateRecoverySettings.RootDataDrive ?? "", runFolderName);

            try
            {
                string filter;
                if (fileType == FileTypeEnums.PreviewScan)
                {
                    filter = "Channel-*_PreviewScanPyramid.tiff";
                }
                else if (fileType == FileTypeEnums.TissueScan)
                {
                    filter = "Channel-*_TissueFindPyramid.tiff";
                }
                else
                {
                    return null;
                }

                var scanFiles = new List<ScanFile>();

                var files = Directory.GetFiles(folder, filter);
                if (files != null)
                {
                    foreach (var file in files)
                    {
                        var scanFileDisk = new ScanFile()
                        {
                            FileType = fileType,
                            FilePath = file,
                            Name = Path.GetFileName(file),
                            Slot = DetermineScanFileOnDiskSlot(file, fileType),
                            Channel = DetermineScanFileOnDiskChannelId(file),
                        };
                        if (scanFileDisk.Slot == slot)
                        {
                            scanFiles.Add(scanFileDisk);
                        }
                    }
                }
                return scanFiles;
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Counts the pyramids expected: one tissue pyramid per flow cell, or one preview pyramid
        /// per fluorescence whose ChannelId is not 1, summed over the flow cells. A null list or
        /// any other file type gives 0. Example: flow cells with fluorescence channels 1, 2, 3 and
        /// 1, 2 expect 2 + 1 = 3 preview pyramids but 2 tissue pyramids.
        /// </summary>
        public int NumberOfTotalPyramids(List<FlowCell> flowCells, FileTypeEnums fileType)
        {
            var totalScanFiles = 0;

            if (flowCells == null)
            {
                totalScanFiles = 0;
            }
            else if (fileType == FileTypeEnums.TissueScan)
            {
                totalScanFiles = flowCells.Count();
            }
            else if (fileType == FileTypeEnums.PreviewScan)
            {
                foreach (var flowcell in flowCells)
                {
                    if (flowcell.Fluorescences != null)
                    {
                        totalScanFiles += flowcell.Fluorescences.Where(x => x.ChannelId != 1).Count();
                    }
                }

                if (totalScanFiles < 0)
                {
                    totalScanFiles = 0;
                }
            }
            else
            {
                totalScanFiles = 0;
            }

            return totalScanFiles;
        }

        /// <summary>
        /// Counts the file records whose FileTypeName equals the enum member's name, such as
        /// "PreviewScan", leaving out channel 1 for preview scans, the same rule
        /// NumberOfTotalPyramids applies. Flow cells with a null or empty Files list add nothing.
        /// </summary>
        public int NumberOfPyramidsReady(List<FlowCell> flowCells, FileTypeEnums fileType)
        {
            if (flowCells == null)
            {
                return 0;
            }

            var totalFilesReady = 0;

            foreach (FlowCell flowCell in flowCells)
            {
                if (flowCell.Files != null && flowCell.Files.Count > 0)
                {
                    if (fileType == FileTypeEnums.TissueScan)
                    {
                        totalFilesReady += flowCell.Files.Where(x => x.FileTypeName == fileType.ToString()).Count();
                    }
                    else if (fileType == FileTypeEnums.PreviewScan)
                    {
                        totalFilesReady += flowCell.Files
                            .Where(x => x.ChannelId != 1 &&
                                        x.FileTypeName == fileType.ToString()).Count();
                    }
                }
            }

            return totalFilesReady;
        }

        /// <summary>
        /// Repeats the ready count inline and compares it with the expected total, writing a sync
        /// or mismatch text to Message. Only an exact match returns true, so extra records also
        /// give false. A null or empty list returns false.
        /// </summary>
        public bool AreAllPyramidsReady(List<FlowCell> flowCells, FileTypeEnums fileType)
        {
            if (flowCells == null || flowCells.Count() == 0)
            {
                Message = $"No flowcells defined";
                return false;
            }
            else
            {
                int totalFilesReady = 0;
                int totalFilesReadyExpected = NumberOfTotalPyramids(flowCells, fileType);

                foreach (FlowCell flowCell in flowCells)
                {
                    if (flowCell.Files != null && flowCell.Files.Count > 0)
                    {
                        if (fileType == FileTypeEnums.TissueScan)
                        {
                            totalFilesReady += flowCell.Files.Where(x => x.FileTypeName == fileType.ToString()).Count();
                        }
                        else if (fileType == FileTypeEnums.PreviewScan)
                        {
                            totalFilesReady += flowCell.Files.Where(x => x.ChannelId != 1 &&
                                x.FileTypeName == fileType.ToString()).Count();
                        }
                    }
                }

                if (totalFilesReady == totalFilesReadyExpected)
                {
                    Message = $"{fileType} automation database scan files are in sync";
                    return true;
                }
                else
                {
                    var totalScanFiles = NumberOfTotalPyramids(flowCells, fileType);
                    Message = $"Database is expecting {totalScanFiles} {fileType} scan files for {flowCells.Count()} flow cells, the current total is {totalFilesReady}";
                    return false;
                }
            }
        }

        /// <summary>
        /// Returns, as a new list, the records NumberOfPyramidsReady would count. The list is empty
        /// for a null flow cell or other file types. Files is read without a null check, so it must
        /// be non-null whenever flowCell is.
        /// </summary>
        public List<File> DetermineScanFilesInDatabase(FlowCell flowCell, FileTypeEnums fileType)
        {
            List<File> filteredScanFilesInDatabase = new List<File>();

            if (flowCell == null)
            {
                return filteredScanFilesInDatabase;
            }

            if (fileType == FileTypeEnums.TissueScan)
            {
                filteredScanFilesInDatabase
                    .AddRange(flowCell.Files.Where(x => x.FileTypeName == fileType.ToString()));
            }
            else if (fileType == FileTypeEnums.PreviewScan)
            {
                filteredScanFilesInDatabase
                    .AddRange(flowCell.Files.Where(x => x.ChannelId != 1
                        && x.FileTypeName == fileType.ToString()));
            }

            return filteredScanFilesInDatabase;
        }

        /// <summary>
        /// Gathers the flow cell's scan files from each matching scan folder under its run, keeping
        /// only those tagged with its SlotNumber. flowCell must be non-null. The result is empty
        /// when ScanFoldersOnDisk returns null.
        /// </summary>
        public List<ScanFile> DetermineScanFilesOnDisk(FlowCell flowCell, FileTypeEnums fileType)
        {
            List<ScanFile> filteredScanFilesOnDisk = new List<ScanFile>();
            List<string> scanFolders = ScanFoldersOnDisk(flowCell.RunId, fileType);
            if (scanFolders != null)
            {
                foreach (var folder in scanFolders)
                {
                    filteredScanFilesOnDisk
                        .AddRange(ScanFilesOnDisk(flowCell.RunId, folder, fileType, flowCell.SlotNumber));
                }
            }
            return filteredScanFilesOnDisk;
        }

        /// <summary>
        /// Matches disk files to database records by channel only, and reports each disk file that
        /// has no record with the same ChannelId. Example: disk channels 2, 3 and 4 with records
        /// for 2 and 4 report the channel 3 file. Two unmatched disk files on the same channel are
        /// both reported.
        /// </summary>
        public List<ScanFile> DetermineMissingDatabaseScanFiles(FlowCell flowCell, FileTypeEnums fileType)
        {
            var scanFilesOnDisk = DetermineScanFilesOnDisk(flowCell, fileType);
            var scanFilesInDatabase = DetermineScanFilesInDatabase(flowCell, fileType);

            var missingDatabaseScanFiles = new List<ScanFile>();

            foreach (var scanFileDisk in scanFilesOnDisk)
            {
                var scanFileDB = scanFilesInDatabase.FirstOrDefault(s => s.ChannelId == scanFileDisk.Channel);
                if (scanFileDB == null)
                {
                    missingDatabaseScanFiles.Add(scanFileDisk);
                }
            }

            return missingDatabaseScanFiles;
        }

        /// <summary>
        /// Compares the expected, database and disk counts for one flow cell, setting
        /// ScanFileErrorType and a Message that starts with appStateParent. The checks run in
        /// order. All three equal gives None. Otherwise, a disk count other than expected gives
        /// MissingFromDisk, whatever the database holds. Otherwise the disk is complete but the
        /// database is not, giving MissingFromDatabase. Example: expected 3, database 2, disk 3
        /// gives MissingFromDatabase; expected 3, database 3, disk 4 gives MissingFromDisk.
        /// </summary>
        public ScanFilesReadyResult CanMoveFromAwaitingScanFiles(FlowCell flowCell, FileTypeEnums fileType, string appStateParent)
        {
            var scanFilesReadyResult = new ScanFilesReadyResult()
            {
                RunId = flowCell.RunId,
                ScanFileErrorType = ScanFileErrorType.None,
                FileType = fileType
            };

            var flowCells = new List<FlowCell>() { flowCell };
            scanFilesReadyResult.TotalExpectedFiles = NumberOfTotalPyramids(flowCells, fileType);
            // This value is replaced below by the size of the database list, which uses the same
            // filter.
            scanFilesReadyResult.FilesReadyInDatabase = NumberOfPyramidsReady(flowCells, fileType);
            scanFilesReadyResult.FilesReadyOnDisk = 0;

            scanFilesReadyResult.ScanFilesOnDisk = DetermineScanFilesOnDisk(flowCell, fileType);
            scanFilesReadyResult.FilesReadyOnDisk = scanFilesReadyResult.ScanFilesOnDisk.Count;

            scanFilesReadyResult.ScanFilesInDatabase = DetermineScanFilesInDatabase(flowCell, fileType);
            scanFilesReadyResult.FilesReadyInDatabase = scanFilesReadyResult.ScanFilesInDatabase.Count;

            if ((scanFilesReadyResult.TotalExpectedFiles == scanFilesReadyResult.FilesReadyInDatabase) &&
                (scanFilesReadyResult.FilesReadyInDatabase == scanFilesReadyResult.FilesReadyOnDisk))
            {
                // All good we have what we need and we are in sync
                scanFilesReadyResult.ScanFileErrorType = ScanFileErrorType.None;
                Message = $"{appStateParent} automation database and disk scan files are in sync for slot {flowCell.SlotNumber}";
            }
            else if (scanFilesReadyResult.TotalExpectedFiles != scanFilesReadyResult.FilesReadyOnDisk)
            {
                scanFilesReadyResult.ScanFileErrorType = ScanFileErrorType.MissingFromDisk;
                if (scanFilesReadyResult.TotalExpectedFiles == scanFilesReadyResult.FilesReadyInDatabase)
                {
                    Message = $"{appStateParent} automation database scan files are complete for slot {flowCell.SlotNumber}, but missing scan files on disk. Expected: {scanFilesReadyResult.TotalExpectedFiles}, Database: {scanFilesReadyResult.FilesReadyInDatabase}, Disk: {scanFilesReadyResult.FilesReadyOnDisk}";
                }
                else
                {
                    Message = $"{appStateParent} automation database scan files are not complete for slot {flowCell.SlotNumber} and missing scan files on disk. Expected: {scanFilesReadyResult.TotalExpectedFiles}, Database: {scanFilesReadyResult.FilesReadyInDatabase}, Disk: {scanFilesReadyResult.FilesReadyOnDisk}";
                }
            }
            else
            {
                scanFilesReadyResult.ScanFileErrorType = ScanFileErrorType.MissingFromDatabase;
                Message = $"{appStateParent} automation database and disk scan files are not in sync for slot {flowCell.SlotNumber}. Expected: {scanFilesReadyResult.TotalExpectedFiles}, Database: {scanFilesReadyResult.FilesReadyInDatabase}, Disk: {scanFilesReadyResult.FilesReadyOnDisk}";

                // Only this branch fills in the missing files, padding and scan area; the other
                // branches leave them unset.
                scanFilesReadyResult.MissingDatabaseScanFiles = DetermineMissingDatabaseScanFiles(flowCell, fileType);
                if (scanFilesReadyResult.MissingDatabaseScanFiles != null && scanFilesReadyResult.MissingDatabaseScanFiles.Count > 0)
                {
                    var pyramid = scanFilesReadyResult.MissingDatabaseScanFiles[0];
                    // Padding.json is looked up beside the first missing pyramid, and that
                    // pyramid's dimensions alone define ScanArea.
                    var paddingFile = Path.Combine(Path.GetDirectoryName(pyramid.FilePath), "Padding.json");
                    scanFilesReadyResult.ScanPadding = ReadScanPaddingFile(paddingFile);
                    // When the padding file cannot be read, ScanPadding is null and no scan area
                    // is computed.
                    if (scanFilesReadyResult.ScanPadding != null)
                    {
                        scanFilesReadyResult.ScanArea = CalculateScanArea(pyramid.FilePath, scanFilesReadyResult.ScanPadding);
                    }
                }
            }

            return scanFilesReadyResult;
        }

        #endregion Public Methods
    }
}
