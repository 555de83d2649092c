using System.Drawing;
using BitMiracle.LibTiff.Classic;
using Emgu.CV;
using Emgu.CV.CvEnum;
using Emgu.CV.Structure;
using TalviTo.Common.Image.Core;
using TalviTo.Common.Image.Processing;

namespace ImageJobs
{
    /// <summary>
    /// The caller's side of a scan: it writes a small scan (manifest, FOV, background, dark and shading
    /// images) and reads it back through the library's AbstractScanFile.
    /// </summary>
    public class DemoScanFile : AbstractScanFile
    {
        public const int FovWidth = 128, FovHeight = 96, StepX = 100, StepY = 86, GridCols = 4, GridRows = 2;
        public static readonly string[] ChannelNames = { "GREEN", "FL" };

        public DemoScanFile(string scanFilePath) : base(scanFilePath)
        {
            FovWidth_px = FovWidth;
            FovHeight_px = FovHeight;
            BackgroundTile = new ScanTile(BaseDirPath, ScanId.ToString(), true, _channels);
            ForegroundTile = new ScanTile(BaseDirPath, ScanId.ToString(), false, _channels);
            DarkImageTile = new ScanTile(BaseDirPath, ScanId.ToString(), _channels);
        }

        /// <summary>Signal at a stage position: a gradient, distinct per channel.</summary>
        public static ushort Signal(int channel, int x, int y) => (ushort)(1000 * channel + 4 * x + 2 * y);

        /// <summary>Flat field: brightest in the FOV centre (max 1000), as an objective gives.</summary>
        public static ushort Flat(int x, int y) => (ushort)(1000 - Math.Abs(x - FovWidth / 2) - Math.Abs(y - FovHeight / 2));

        public const ushort Dark = 100, Background = 150;

        /// <summary>Writes the scan into dir and returns the manifest path ({scanId}.imd).</summary>
        public static string Make(string dir)
        {
            Directory.CreateDirectory(dir);
            var scanId = Guid.NewGuid().ToString();
            var manifest = new List<string> { "NWavelengths,2", "ImageSize_um,23.04" };
            for (int c = 0; c < ChannelNames.Length; c++)
                manifest.Add($"WaveName{c + 1},{ChannelNames[c]}");
            manifest.Add("Block1,1");
            var helper = new ImageIOHelper();
            for (int stage = 0; stage < GridCols * GridRows; stage++)
            {
                int col = stage % GridCols, row = stage / GridCols;
                manifest.Add($"Stage{stage},Row{row:000}_Col{col:000}");
                // The instrument gives one multipage TIFF per FOV (a page per channel, raw = signal*flat/max + dark);
                // the library splits it into the per-channel FOV files the manifest names.
                var pages = new string[ChannelNames.Length];
                for (int c = 0; c < pages.Length; c++)
                {
                    pages[c] = Path.Combine(dir, $"page{c}.tif");
                    Save(pages[c], (x, y) => (ushort)(Signal(c + 1, col * StepX + x, row * StepY + y) * Flat(x, y) / 1000.0 + Dark + 0.5));
                }
                var multipage = Path.Combine(dir, $"raw_F{stage}.tif");
                TiffConverter.SinglePageTiffsToMultipageTiff(pages, multipage);
                helper.SaveSingleChannelFovFiles(multipage, dir, scanId);
                foreach (var page in pages.Append(multipage))
                    File.Delete(page);
            }
            manifest.Add("EndFile,");
            for (int c = 1; c <= ChannelNames.Length; c++)
            {
                Save(Path.Combine(dir, $"{scanId}_BG_w{c}.tif"), (x, y) => (ushort)(Background * Flat(x, y) / 1000.0 + Dark + 0.5));
                Save(Path.Combine(dir, $"{scanId}_Dark_w{c}.tif"), (x, y) => Dark);
                Save(Path.Combine(dir, $"{scanId}_Flat_w{c}.tif"), Flat);
            }
            var path = Path.Combine(dir, scanId + ".imd");
            File.WriteAllLines(path, manifest);
            return path;
        }

        /// <summary>The shading (flat) and dark images per channel name, as FovImagePreloader.SetCorrectionParameters takes them.</summary>
        public void LoadCorrections(out Dictionary<string, Image<Gray, ushort>> shading, out Dictionary<string, Image<Gray, ushort>> dark)
        {
            shading = new Dictionary<string, Image<Gray, ushort>>();
            dark = new Dictionary<string, Image<Gray, ushort>>();
            foreach (var channel in _channels)
            {
                shading[channel.Key] = ImageIO.OpenImage(Path.Combine(BaseDirPath, $"{ScanId}_Flat_w{channel.Value}.tif"), out _);
                dark[channel.Key] = ImageIO.OpenImage(DarkImageTile[channel.Key], out _);
            }
        }

        private static void Save(string path, Func<int, int, ushort> pixel)
        {
            using var image = new Image<Gray, ushort>(FovWidth, FovHeight);
            for (int y = 0; y < FovHeight; y++)
                for (int x = 0; x < FovWidth; x++)
                    image.Data[y, x, 0] = pixel(x, y);
            image.Mat.Save(path);
        }
    }

    /// <summary>
    /// The caller's stitch grid: FOVs at their nominal stage steps, the whole rounded up to an even number of TIFF
    /// tiles, so that BuildPyramid can halve it.
    /// </summary>
    public class DemoGridCreator : IStitchGridCreator
    {
        private readonly IScanFile _scan;
        private readonly int _tiffTileSize;

        public DemoGridCreator(IScanFile scan, int tiffTileSize)
        {
            _scan = scan;
            _tiffTileSize = tiffTileSize;
        }

        public StitchGrid CreateGrid()
        {
            var grid = new StitchGrid(_scan.Cols, _scan.Rows) { Width = _scan.FovWidth_px, Height = _scan.FovHeight_px, PixelSize = SmiStitch.DefaultPixelSize };
            for (int col = 0; col < _scan.Cols; col++)
                for (int row = 0; row < _scan.Rows; row++)
                    if (_scan.FovExist(col, row, out var tile))
                        grid[col, row] = new StitchGridItem(tile, new RectangleF(col * DemoScanFile.StepX, row * DemoScanFile.StepY, grid.Width, grid.Height),
                            new Rectangle(0, 0, grid.Width, grid.Height));
            grid.OverallWidth = RoundUp((_scan.Cols - 1) * DemoScanFile.StepX + grid.Width);
            grid.OverallHeight = RoundUp((_scan.Rows - 1) * DemoScanFile.StepY + grid.Height);
            return grid;
        }

        private int RoundUp(int px) => (px + 2 * _tiffTileSize - 1) / (2 * _tiffTileSize) * 2 * _tiffTileSize;
    }
}
