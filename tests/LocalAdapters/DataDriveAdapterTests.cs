/*
 * Builds run folders on a temporary data drive and checks two adapters against them.
 * FileServiceAdapter compares the preview-scan pyramids of one flow-cell slot with the flow cell's
 * database file records, reports what is missing where, and derives the scan area from the padding
 * file. RunArtifactAdapter classifies top-level folders, groups control-center runs by run ID and
 * slot, and lists each kind of artifact per slot. Slot folder names are parsed by
 * TryParseSlotIndex.
 */
using System.Drawing;
using BitMiracle.LibTiff.Classic;
using Microsoft.Extensions.Options;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration;
using TalviTo.SMI.Tools.Common.ServiceAdapters.FileServiceAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Models;
using TalviTo.SMI.Tools.Common.ServiceAdapters.RunArtifactAdapters;
using TalviTo.SMI.Tools.Common.ServiceAdapters.RunArtifactAdapters.Models;
using TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService;
using Xunit;
using File = System.IO.File;
using FileRecord = TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService.File;

namespace TalviTo.Tests.LocalAdapters
{
    /// <summary>
    /// Run folders on a data drive made in a temporary folder.
    /// </summary>
    public class DataDriveAdapterTests : TempFolder
    {
        private string WriteFile(params string[] path)
        {
            // The path parts are joined under Folder; missing folders are created and the file is
            // left empty.
            string file = Path.Combine(Folder, Path.Combine(path));
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, "");
            return file;
        }

        // A one-level tiled TIFF of the given size, as the scan pyramids are.
        private string WritePyramid(int width, int height, params string[] path)
        {
            string file = WriteFile(path);
            using (var tif = Tiff.Open(file, "w"))
            {
                tif.SetField(TiffTag.IMAGEWIDTH, width);
                tif.SetField(TiffTag.IMAGELENGTH, height);
                tif.SetField(TiffTag.BITSPERSAMPLE, 8);
                tif.SetField(TiffTag.SAMPLESPERPIXEL, 1);
                tif.SetField(TiffTag.PHOTOMETRIC, Photometric.MINISBLACK);
                tif.SetField(TiffTag.TILEWIDTH, 256);
                tif.SetField(TiffTag.TILELENGTH, 256);
                tif.SetField(TiffTag.RESOLUTIONUNIT, ResUnit.CENTIMETER);
                tif.SetField(TiffTag.XRESOLUTION, 30769f);
                tif.SetField(TiffTag.YRESOLUTION, 30769f);
                // With 8-bit samples one tile is 256 × 256 bytes, and a 600 × 300 image needs 3 ×
                // 2 = 6 tiles.
                var tile = new byte[256 * 256];
                for (int t = 0; t < tif.NumberOfTiles(); t++)
                {
                    tif.WriteEncodedTile(t, tile, tile.Length);
                }
                tif.WriteDirectory();
            }
            return file;
        }

        [Fact]
        public void ScanFiles_OnDiskAreComparedWithTheDatabaseRecords()
        {
            // Slot 2 with channels 1 to 3; the database has a PreviewScan record for channel 2
            // only.
            var flowCell = new FlowCell
            {
                FlowCellId = Guid.NewGuid(), RunId = Guid.NewGuid(), SlotNumber = 2,
                Fluorescences = new List<Fluorescence> { new Fluorescence { ChannelId = 1 }, new Fluorescence { ChannelId = 2 }, new Fluorescence { ChannelId = 3 } },
                Files = new List<FileRecord> { new FileRecord { ChannelId = 2, FileTypeName = "PreviewScan" } },
            };
            // The run folder name holds the run ID and this machine's name.
            string run = $"Run_{flowCell.RunId}_{System.Environment.MachineName}_ControlCenter";
            WritePyramid(600, 300, run, "20240101_120000_S2", "PreviewScan", "Channel-2_PreviewScanPyramid.tiff");
            // Channel 3 in slot 2 is on disk without a database record.
            string missing = WritePyramid(600, 300, run, "20240101_120000_S2", "PreviewScan", "Channel-3_PreviewScanPyramid.tiff");
            // Padding of 10 px in x and 5 px in y.
            File.WriteAllText(WriteFile(run, "20240101_120000_S2", "PreviewScan", "Padding.json"), "{ \"xOffsetPx\": 10, \"yOffsetPx\": 5 }");
            // A slot 1 pyramid, outside the flow cell's slot.
            WritePyramid(600, 300, run, "20240101_120000_S1", "PreviewScan", "Channel-3_PreviewScanPyramid.tiff");
            var adapter = new FileServiceAdapter(Options.Create(new StateRecoverySettings { RootDataDrive = Folder }));

            var result = adapter.CanMoveFromAwaitingScanFiles(flowCell, FileTypeEnums.PreviewScan, "PreviewScan");
            Assert.Equal(ScanFileErrorType.MissingFromDatabase, result.ScanFileErrorType);
            // 2 files expected, 1 in the database (channel 2) and 2 on disk in the S2 folder; the
            // S1 file is not counted.
            Assert.Equal((2, 1, 2), (result.TotalExpectedFiles, result.FilesReadyInDatabase, result.FilesReadyOnDisk));
            var file = Assert.Single(result.MissingDatabaseScanFiles);
            Assert.Equal((missing, 3, 2), (file.FilePath, file.Channel, file.Slot));
            // The area is the 600 × 300 image inset by the padding: x runs from 10 to 600 − 10 =
            // 590, and y from 5 to 300 − 5 = 295.
            Assert.Equal(new[] { new PointF(10, 5), new PointF(590, 5), new PointF(10, 295), new PointF(590, 295) }, result.ScanArea.ToArray());
            // The payload carries the padding offsets and only the files missing from the
            // database.
            var payload = adapter.ScanAssemblyCompletePayload(flowCell.FlowCellId, result.MissingDatabaseScanFiles, result.ScanPadding, result.ScanArea);
            Assert.Equal((10, 5, missing), (payload.PaddingOffsetX, payload.PaddingOffsetY, Assert.Single(payload.Files).FilePath));
            // A pyramid missing from the database keeps the flow cell from being ready.
            Assert.False(adapter.AreAllPyramidsReady(new List<FlowCell> { flowCell }, FileTypeEnums.PreviewScan));

            File.Delete(missing);
            // Without the channel 3 file, the disk holds 1 of the 2 expected files.
            Assert.Equal(ScanFileErrorType.MissingFromDisk, adapter.CanMoveFromAwaitingScanFiles(flowCell, FileTypeEnums.PreviewScan, "PreviewScan").ScanFileErrorType);
            flowCell.Fluorescences.Remove(flowCell.Fluorescences.Last());
            // Dropping channel 3 leaves disk and database in agreement.
            Assert.Equal(ScanFileErrorType.None, adapter.CanMoveFromAwaitingScanFiles(flowCell, FileTypeEnums.PreviewScan, "PreviewScan").ScanFileErrorType);
            Assert.True(adapter.AreAllPyramidsReady(new List<FlowCell> { flowCell }, FileTypeEnums.PreviewScan));
        }

        [Fact]
        public async Task RunArtifacts_AreFoundPerRunAndSlot()
        {
            // Here the run folder carries a fixed instrument name rather than this machine's.
            var runId = Guid.NewGuid();
            string run = $"Run_{runId}_INSTR1_ControlCenter";
            string preview = WriteFile(run, "20240101_120000", "S1", "PreviewScan", "Images", "scan.tif");
            string fovs = WriteFile(run, "20240101_120000", "Logs", "MappedPreviewScan_S1.fovs.csv");
            // A second slot, S3, with its own preview scan.
            WriteFile(run, "20240101_120000", "S3", "PreviewScan", "Images", "scan.tif");
            string overlay = WriteFile(run, "20240102_090000", "S1", "CellStatsDir", "CellOverlay", "overlay.png");
            string morphology3D = WriteFile(run, "20240102_090000", "S1", "CellStatsDir", "Morphology3D", "stack.tif");
            string spots = WriteFile(run, "20240102_090000", "S1", "SpotFiles", "spots.csv");
            WriteFile(run, "20240102_090000", "S1", "ProjDir", "C002.tif");
            string projection = WriteFile(run, "20240102_090000", "S1", "ProjDir", "C001.tif");
            string summary = WriteFile(run, "20240102_090000", "S1", "RunSummary", "S1_Quality_Summary.txt");
            string runLog = WriteFile(run, "20240102_090000", "Logs", "run.log");
            string encoded = WriteFile(run, "20240102_090000", "S1", "ProteinDir", "FOV001", "EncodedImages", "encoded.tif");
            string mask = WriteFile(run, "20240102_090000", "S1", "ProteinDir", "FOV001", "mask.tif");
            // Run_developer and Installers are top-level folders outside the run naming.
            WriteFile("Run_developer", "notes.txt");
            WriteFile("Installers", "setup.exe");
            var adapter = new RunArtifactAdapter(Options.Create(new RunArtifactSettings { DataDriveRoot = Folder }), null);

            // Keyed by top-level folder name.
            var folders = (await adapter.ScanDataDrive()).ToDictionary(d => d.RootDirectoryInfo.Name);
            Assert.Equal(ArtifactTreeType.DevApp, folders["Run_developer"].DataDirectoryType);
            Assert.Equal(ArtifactTreeType.Extraneous, folders["Installers"].DataDirectoryType);
            Assert.Equal(ArtifactTreeType.ControlCenter, folders[run].DataDirectoryType);
            // The tags come in this order: preview scan, RNA profiling, then protein profiling.
            Assert.Equal(new[] { AtoMxArtifactTag.PreviewScan, AtoMxArtifactTag.SpatialProfilingRNA, AtoMxArtifactTag.SpatialProfilingProtein }, folders[run].AtoMxTags.ToArray());
            // Slots 1 and 3, taken from the S1 and S3 folders of the two date folders.
            Assert.Equal(new[] { 1, 3 }, folders[run].SlotsPresent.OrderBy(s => s).ToArray());
            Assert.Equal(run, Assert.Single((await adapter.GetControlCenterRunDataFolders(null))[runId]).RootDirectoryInfo.Name);

            var previewScans = await adapter.GetPreviewScanArtifactsForRun(Path.Combine(Folder, run, "20240101_120000"));
            // Slot 1 gets its scan image and the Logs file named with _S1; S3's image is not in
            // slot 1's list.
            Assert.Equal(new[] { preview, fovs }, previewScans[1].Select(a => a.FilePath).ToArray());
            string profiling = Path.Combine(Folder, run, "20240102_090000");
            Assert.Equal(overlay, Assert.Single((await adapter.GetMorphology2DArtifactsForRun(profiling))[1]).FilePath);
            Assert.Equal(morphology3D, Assert.Single((await adapter.GetMorphology3DArtifactsForRun(profiling))[1]).FilePath);
            // run.log comes from the date folder's Logs, not from S1, and is listed after the
            // summary.
            Assert.Equal(new[] { summary, runLog }, (await adapter.GetRunSummaryArtifactsForRun(profiling))[1].Select(a => Path.GetFullPath(a.FilePath)).ToArray());
            Assert.Equal(encoded, Assert.Single((await adapter.GetEncoderImageArtifactsForRun(profiling))[1]).FilePath);
            // The mask lies directly in the FOV folder, while the encoded image lies in its
            // EncodedImages subfolder.
            Assert.Equal(mask, Assert.Single((await adapter.GetEncoderMaskArtifactsForRun(profiling))[1]).FilePath);
            // Of the ProjDir files only C001.tif is listed, after spots.csv.
            Assert.Equal(new[] { spots, projection }, (await adapter.GetSpotFileArtifactsForRun(profiling))[1].Select(a => a.FilePath).ToArray());
        }

        [Theory]
        [InlineData("20240101_S12", true, 12)]
        [InlineData("Slot3", true, 3)]
        [InlineData("Slot", false, 0)]
        public void SlotIndex_IsTheNumberAfterTheS(string folder, bool parsed, int slot)
        {
            var adapter = new RunArtifactAdapter(Options.Create(new RunArtifactSettings()), null);
            Assert.Equal(parsed, adapter.TryParseSlotIndex(folder, out int found));
            Assert.Equal(slot, found);
        }
    }
}
