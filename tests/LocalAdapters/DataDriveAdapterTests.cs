using Microsoft.Extensions.Options;
using TalviTo.SMI.Tools.Common.ServiceAdapters.RunArtifactAdapters;
using TalviTo.SMI.Tools.Common.ServiceAdapters.RunArtifactAdapters.Models;
using Xunit;

namespace TalviTo.Tests.LocalAdapters
{
    /// <summary>
    /// Run folders on a data drive made in a temporary folder.
    /// </summary>
    public class DataDriveAdapterTests : IDisposable
    {
        private readonly string drive = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

        public void Dispose() => Directory.Delete(drive, true);

        private string WriteFile(params string[] path)
        {
            string file = Path.Combine(drive, Path.Combine(path));
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, "");
            return file;
        }

        [Fact]
        public async Task RunArtifacts_AreFoundPerRunAndSlot()
        {
            var runId = Guid.NewGuid();
            string run = $"Run_{runId}_INSTR1_ControlCenter";
            string preview = WriteFile(run, "20240101_120000", "S1", "PreviewScan", "Images", "scan.tif");
            string fovs = WriteFile(run, "20240101_120000", "Logs", "MappedPreviewScan_S1.fovs.csv");
            WriteFile(run, "20240101_120000", "S3", "PreviewScan", "Images", "scan.tif");
            string overlay = WriteFile(run, "20240102_090000", "S1", "CellStatsDir", "CellOverlay", "overlay.png");
            string morphology3D = WriteFile(run, "20240102_090000", "S1", "CellStatsDir", "Morphology3D", "stack.tif");
            string spots = WriteFile(run, "20240102_090000", "S1", "SpotFiles", "spots.csv");
            WriteFile(run, "20240102_090000", "S1", "ProjDir", "C002.tif");
            string projection = WriteFile(run, "20240102_090000", "S1", "ProjDir", "C001.tif");
            WriteFile("Run_developer", "notes.txt");
            WriteFile("Installers", "setup.exe");
            var adapter = new RunArtifactAdapter(Options.Create(new RunArtifactSettings { DataDriveRoot = drive }), null);

            var folders = (await adapter.ScanDataDrive()).ToDictionary(d => d.RootDirectoryInfo.Name);
            Assert.Equal(ArtifactTreeType.DevApp, folders["Run_developer"].DataDirectoryType);
            Assert.Equal(ArtifactTreeType.Extraneous, folders["Installers"].DataDirectoryType);
            Assert.Equal(ArtifactTreeType.ControlCenter, folders[run].DataDirectoryType);
            Assert.Equal(new[] { AtoMxArtifactTag.PreviewScan, AtoMxArtifactTag.SpatialProfilingRNA }, folders[run].AtoMxTags.ToArray());
            Assert.Equal(new[] { 1, 3 }, folders[run].SlotsPresent.OrderBy(s => s).ToArray());
            Assert.Equal(run, Assert.Single((await adapter.GetControlCenterRunDataFolders(null))[runId]).RootDirectoryInfo.Name);

            var previewScans = await adapter.GetPreviewScanArtifactsForRun(Path.Combine(drive, run, "20240101_120000"));
            Assert.Equal(new[] { preview, fovs }, previewScans[1].Select(a => a.FilePath).ToArray());
            string profiling = Path.Combine(drive, run, "20240102_090000");
            Assert.Equal(overlay, Assert.Single((await adapter.GetMorphology2DArtifactsForRun(profiling))[1]).FilePath);
            Assert.Equal(morphology3D, Assert.Single((await adapter.GetMorphology3DArtifactsForRun(profiling))[1]).FilePath);
            Assert.Equal(new[] { spots, projection }, (await adapter.GetSpotFileArtifactsForRun(profiling))[1].Select(a => a.FilePath).ToArray());
        }

        [Theory]
        [InlineData("S3", true, 3)]
        [InlineData("20240101_S12", true, 12)]
        [InlineData("Slot", false, 0)]
        [InlineData("12", false, 0)]
        public void SlotIndex_IsTheNumberAfterTheS(string folder, bool parsed, int slot)
        {
            var adapter = new RunArtifactAdapter(Options.Create(new RunArtifactSettings()), null);
            Assert.Equal(parsed, adapter.TryParseSlotIndex(folder, out int found));
            Assert.Equal(slot, found);
        }
    }
}
