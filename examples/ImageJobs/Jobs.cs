/*
 * Helper steps that Program calls in sequence. StitchSettings and Preload build the settings and
 * shading-corrected FOV loader. StitchToTiledTiff stitches one channel column by column into a
 * tiled BigTIFF. The display helpers turn 16-bit data and pyramid tiles into 8-bit images.
 * StainImage and MatchBrightField build synthetic stained images for the brightfield classifier.
 * Preload must run before StitchToTiledTiff, and the grid passed in must be rounded with the same
 * TiffTileSize that the TIFF tiles and StitchingColumn use here.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using BitMiracle.LibTiff.Classic;
using Emgu.CV;
using Emgu.CV.CvEnum;
using Emgu.CV.Structure;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using TalviTo.Common.Image.Alignment;
using TalviTo.Common.Image.Core;
using TalviTo.Common.Image.Data.Enums;
using TalviTo.Common.Image.Processing;

namespace ImageJobs
{
    /// <summary>The caller's steps that drive the library's jobs; Program runs them in order.</summary>
    public static class Jobs
    {
        /// <summary>
        /// One constant sets three things: the TIFF tile edge, the StitchingColumn tile size and
        /// the grid rounding in DemoGridCreator. With the demo scan the width is (4-1)*100+128 =
        /// 428, rounded up to a multiple of 64, giving 448. The height is 86+96 = 182, giving 192,
        /// so the image is 14 x 6 tiles.
        /// </summary>
        public const int TiffTileSize = 32;
        /// <summary>
        /// This is a public mutable field, so a caller can swap in a real logger before running the
        /// jobs. Until then nothing is logged.
        /// </summary>
        public static ILogger Logger = NullLogger.Instance;

        /// <summary>Exposures (ms) by channel value, as FovImagePreloader looks them up.</summary>
        public static Dictionary<int, int> Exposures => new Dictionary<int, int> { { (int)Channel.GREEN, 200 }, { (int)Channel.FL, 100 } };

        /// <summary>
        /// A parallelism of 1 keeps stitching single-threaded. The histogram dictionary starts
        /// empty so that Program can later add a GREEN scaling LUT to the same Settings object.
        /// </summary>
        public static Settings StitchSettings() => new Settings { StitchingDegreeOfParallelism = 1, ChannelHistograms = new Dictionary<string, Histogram>() };

        /// <summary>Preloaded, shading-corrected FOVs for the scan.</summary>
        public static FovImagePreloader Preload(DemoScanFile scan, Settings settings)
        {
            var preloader = new FovImagePreloader(scan, settings, Logger);
            // The flat and dark images are keyed by channel name, taken from the scan's own
            // channel table, so the keys match what the preloader asks for.
            scan.LoadCorrections(out var shading, out var dark);
            preloader.SetCorrectionParameters(shading, dark, Exposures);
            return preloader;
        }

        /// <summary>Stitches one channel strip by strip and writes the strips' tiles into a tiled 16-bit TIFF.</summary>
        public static void StitchToTiledTiff(DemoScanFile scan, StitchGrid grid, FovImagePreloader preloader, Settings settings, string channel, string tiffPath)
        {
            // Program reuses one preloader for every channel, so its buffer is cleared before this
            // channel's columns are loaded.
            preloader.ClearBuffer();
            using var stitcher = new TileStitcher(scan, channel, settings, grid, preloader, null, Logger);
            // The column strip is as wide as grid column 0's stitched output and spans the full
            // rounded grid height. Its width is reset per column by PrepareNext.
            var column = new StitchingColumn(new Rectangle(0, 0, stitcher.StitchedSize(0).Width, grid.OverallHeight),
                preloader.GetBackground(channel), TiffTileSize, new Size(grid.Width, grid.Height), Logger);
            // BigTIFF, as BuildPyramid appends its levels in BigTIFF mode.
            using var tiff = Tiff.Open(tiffPath, "w8");
            tiff.SetField(TiffTag.IMAGEWIDTH, grid.OverallWidth);
            tiff.SetField(TiffTag.IMAGELENGTH, grid.OverallHeight);
            tiff.SetField(TiffTag.BITSPERSAMPLE, 16);
            tiff.SetField(TiffTag.SAMPLESPERPIXEL, 1);
            tiff.SetField(TiffTag.PHOTOMETRIC, Photometric.MINISBLACK);
            tiff.SetField(TiffTag.PLANARCONFIG, PlanarConfig.CONTIG);
            tiff.SetField(TiffTag.COMPRESSION, Compression.NONE);
            tiff.SetField(TiffTag.TILEWIDTH, TiffTileSize);
            tiff.SetField(TiffTag.TILELENGTH, TiffTileSize);
            tiff.SetField(TiffTag.RESOLUTIONUNIT, ResUnit.CENTIMETER);
            // The resolution is derived from the grid pixel size at scale 1. It is written in
            // centimetre units to match the RESOLUTIONUNIT tag above.
            var resolution = TiffConverter.CalculateScaleResolution(1, grid.PixelSize);
            tiff.SetField(TiffTag.XRESOLUTION, resolution);
            tiff.SetField(TiffTag.YRESOLUTION, resolution);
            // This buffer is sized once and reused for every tile, because each
            // CopyTiffTileToBuffer call fills it completely.
            var tileBytes = new byte[column.TileSizeInBytes()];
            // This is a ceiling division. For the demo, 448 / 32 gives 14 tiles per row, so the
            // tile at (x=3, y=2) is numbered 2*14+3 = 31 in the TIFF's row-major tile order.
            int tilesAcross = (grid.OverallWidth + TiffTileSize - 1) / TiffTileSize;
            for (int col = 0; col < grid.Cols; col++)
            {
                // For each grid column, the steps run in this order: load that column's FOVs, size
                // the strip, stitch into it, then emit only the TIFF tiles the strip has
                // completed. The flag is true only for the last column.
                preloader.LoadColumnBuffer(channel, col);
                column.PrepareNext(stitcher.StitchedSize(col).Width);
                stitcher.Stitch(col, 0, column);
                var tiles = column.TiffTileIndices(col == grid.Cols - 1);
                for (int y = tiles.Top; y < tiles.Bottom; y++)
                    for (int x = tiles.Left; x < tiles.Right; x++)
                    {
                        column.CopyTiffTileToBuffer(x, y, tileBytes);
                        // Compression is NONE, so the raw bytes are the pixel data, and a full
                        // tile's length is written even at the image edge.
                        tiff.WriteRawTile(y * tilesAcross + x, tileBytes, tileBytes.Length);
                    }
            }
        }

        /// <summary>8-bit display image of a 16-bit image through the display gamma LUT of its range.</summary>
        public static Mat DisplayImage(Image<Gray, ushort> image, Range<int> range)
        {
            var display = new DisplayProperties(Logger);
            // The LUT is built from this single range before AdjustGamma uses it on channel 0.
            display.UpdateDisplayLUT(new[] { range }, null);
            return display.AdjustGamma(image, 0);
        }

        /// <summary>A 256-entry BGR colour map that shows a channel in green.</summary>
        public static Mat GreenColorMap()
        {
            // Only the green byte (index 1 of BGR) is filled, so entry i becomes (0, i, 0) and the
            // blue and red bytes stay zero.
            var map = new Image<Bgr, byte>(256, 1);
            for (int i = 0; i < 256; i++)
                map.Data[0, i, 1] = (byte)i;
            return map.Mat;
        }

        /// <summary>One display tile of a pyramidal TIFF, through an identity alignment.</summary>
        public static byte[] DisplayTile(string pyramidPath, string workDir, Range<int> range, int x, int y, TileOutputFormat format)
        {
            var gridFile = Path.Combine(workDir, "identity.grid");
            // The grid file is rewritten on every call, so AlignmentGrid always reads the same
            // fixed identity description from workDir.
            File.WriteAllText(gridFile, "1 1 1 1 0 0\n0 0\n");
            using var grid = new AlignmentGrid(gridFile);
            using var hgt = new HierarchicalGridTransformation();
            using var tile = new ScanDisplayTile(Logger, new[] { pyramidPath }, new[] { Channel.GREEN }, new[] { range },
                new Mat?[] { GreenColorMap() }, null, null, grid, new Matrix(), hgt, 0, 64);
            // The call blocks on the async result and asks for the level numbered tile.NumLevels
            // at tile position (x, y).
            return tile.GetDisplayImageAsync(x, y, tile.NumLevels, format).Result;
        }

        /// <summary>A BGR image whose colours spread around a hue (OpenCV scale 0..179), and its HSV form.</summary>
        public static Image<Bgr, byte> StainImage(int hue, int size, out Image<Hsv, byte> hsv)
        {
            var bgr = new Image<Bgr, byte>(size, size);
            hsv = new Image<Hsv, byte>(size, size);
            for (int y = 0; y < size; y++)
                for (int x = 0; x < size; x++)
                {
                    // The hue is doubled from OpenCV's 0..179 scale to degrees and spread by
                    // -4..+4 degrees across columns. Saturation runs 0.3 to 0.8 left to right, and
                    // value runs 0.4 to 0.9 top to bottom. For example, hue 150 gives 300 degrees,
                    // and x=0 gives 296.
                    double h = hue * 2 + (x % 9) - 4, s = 0.3 + 0.5 * x / size, v = 0.4 + 0.5 * y / size;
                    var rgb = FromHsv(h, s, v);
                    bgr.Data[y, x, 0] = rgb.B; bgr.Data[y, x, 1] = rgb.G; bgr.Data[y, x, 2] = rgb.R;
                    // The HSV hue is recomputed from the quantised colour via Color.GetHue and
                    // halved back to OpenCV's scale. Saturation and value are stored from the
                    // inputs scaled to 0..255.
                    hsv.Data[y, x, 0] = (byte)(rgb.GetHue() / 2); hsv.Data[y, x, 1] = (byte)(s * 255); hsv.Data[y, x, 2] = (byte)(v * 255);
                }
            return bgr;
        }

        private static Color FromHsv(double h, double s, double v)
        {
            // c is the chroma, and hp is the 60-degree sector (0 to 6) after wrapping negative or
            // large hues. For example, h=300, s=v=1 gives hp=5 and x=1, and the last branch yields
            // (1,0,1), which is magenta (255,0,255).
            double c = v * s, hp = ((h % 360) + 360) % 360 / 60, x = c * (1 - Math.Abs(hp % 2 - 1)), m = v - c;
            var (r, g, b) = hp < 1 ? (c, x, 0.0) : hp < 2 ? (x, c, 0.0) : hp < 3 ? (0.0, c, x) : hp < 4 ? (0.0, x, c) : hp < 5 ? (x, 0.0, c) : (c, 0.0, x);
            // The cast truncates rather than rounds, so channels can come out one step low.
            return Color.FromArgb((int)((r + m) * 255), (int)((g + m) * 255), (int)((b + m) * 255));
        }

        /// <summary>Classifies a stained image against H&E and DAB references and matches its histograms to the chosen one.</summary>
        public static Mat MatchBrightField(BrightField brightField, Image<Bgr, byte> image, Image<Hsv, byte> hsv, string workDir, out BrightFieldType type)
        {
            var red = new Dictionary<BrightFieldType, Histogram>();
            var green = new Dictionary<BrightFieldType, Histogram>();
            var blue = new Dictionary<BrightFieldType, Histogram>();
            // Each stain gets a 64-pixel reference image at its own hue (H&E at 150, DAB at 120).
            // It is saved as PNG so that GetReferenceHistograms can read it back from a file.
            foreach (var (stain, hue) in new[] { (BrightFieldType.HE, 150), (BrightFieldType.DAB, 120) })
            {
                var file = Path.Combine(workDir, $"{stain}_reference.png");
                using (var reference = StainImage(hue, 64, out _))
                    reference.Mat.Save(file);
                red[stain] = new Histogram(); green[stain] = new Histogram(); blue[stain] = new Histogram();
                BrightField.GetReferenceHistograms(file, red[stain], green[stain], blue[stain]);
            }
            var counts = new Dictionary<BrightFieldType, int>();
            // The counts dictionary starts empty and is passed in for PickReference to use. The
            // chosen stain comes back through type.
            BrightField.PickReference(hsv, counts, out type, Logger);
            brightField.RunReferenceClassification(hsv, red, green, blue, Logger);
            var planes = image.Split();
            // Split returns planes in BGR order, so this name array lines each histogram up with
            // its channel.
            var names = new[] { Channel.BLUE, Channel.GREEN, Channel.RED };
            for (int i = 0; i < 3; i++)
            {
                var histogram = new Histogram();
                histogram.UpdateHistogram(planes[i]);
                // Each histogram is normalised before matching so that the image size does not
                // affect it.
                histogram.Normalize();
                brightField.MatchChannelHistogram(histogram, names[i].ToString());
            }
            return brightField.ApplyBrightFieldLUT(image.Mat);
        }
    }
}
