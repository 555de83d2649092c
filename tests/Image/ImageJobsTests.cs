/*
 * Tests for the image pipeline run on one small synthetic scan. ScanFixture writes the demo scan
 * to a temporary directory, builds its stitch grid, preloads the FOVs and stitches GREEN into a
 * tiled TIFF once. Each test then reads results back through LibTiff, NetVips or Emgu CV and
 * compares pixels with DemoScanFile.Signal within small tolerances. Tests that build pyramids in
 * place work on a copy from ScanFixture.Copy, so the shared stitched file keeps its first
 * contents, and tests that need another grid restitch into a file of their own. Display LUTs,
 * histogram equalisation and bright-field stain matching are checked on tiny hand-made images.
 */
using System.Drawing;
using BitMiracle.LibTiff.Classic;
using Emgu.CV;
using Emgu.CV.Structure;
using ImageJobs;
using TalviTo.Common.Image.Core;
using TalviTo.Common.Image.Data.Enums;
using TalviTo.Common.Image.Processing;
using Xunit;

namespace TalviTo.Tests.Image
{
    /// <summary>One small scan, made and stitched once by the example caller, for all job tests.</summary>
    public class ScanFixture : IDisposable
    {
        /// <summary>
        /// A fresh Guid in the name gives each fixture its own directory, so runs can't share
        /// files; Dispose removes it with everything the tests wrote into it.
        /// </summary>
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "imagejobs-" + Guid.NewGuid());
        public readonly DemoScanFile Scan;
        public readonly StitchGrid Grid;
        public readonly string Tiled;

        public ScanFixture()
        {
            Scan = new DemoScanFile(DemoScanFile.Make(Dir));
            // The grid is cut at the TIFF tile size, which the tests below take as 32 px: the 448
            // x 192 mosaic is then 14 x 6 whole tiles.
            Grid = new DemoGridCreator(Scan, Jobs.TiffTileSize).CreateGrid();
            Tiled = Path.Combine(Dir, "GREEN_tiled.tif");
            var settings = Jobs.StitchSettings();
            // The preloader is disposed when the constructor ends, so stitching has to happen
            // inside its scope, after Preload has been set up with the same settings.
            using var preloader = Jobs.Preload(Scan, settings);
            Jobs.StitchToTiledTiff(Scan, Grid, preloader, settings, "GREEN", Tiled);
        }

        /// <summary>
        /// Hands a test its own copy of the stitched file to modify in place; an earlier file of
        /// the same name is overwritten.
        /// </summary>
        public string Copy(string name)
        {
            var path = Path.Combine(Dir, name);
            File.Copy(Tiled, path, true);
            return path;
        }

        public void Dispose() => Directory.Delete(Dir, true);
    }

    /// <summary>
    /// xUnit creates one ScanFixture for the whole class and disposes it after the last test, so
    /// the scan is made and stitched only once.
    /// </summary>
    public class ImageJobsTests : IClassFixture<ScanFixture>
    {
        private readonly ScanFixture _f;
        public ImageJobsTests(ScanFixture fixture) => _f = fixture;

        /// <summary>
        /// Reads one directory (pyramid level) of a tiled single-sample 16-bit TIFF into a
        /// row-major array of width x height values. It assumes square tiles, because TILEWIDTH is
        /// used for both axes.
        /// </summary>
        private static ushort[] Level(string tiffPath, short directory)
        {
            using var tiff = Tiff.Open(tiffPath, "r");
            tiff.SetDirectory(directory);
            int w = tiff.GetField(TiffTag.IMAGEWIDTH)[0].ToInt(), h = tiff.GetField(TiffTag.IMAGELENGTH)[0].ToInt(), t = tiff.GetField(TiffTag.TILEWIDTH)[0].ToInt();
            var pixels = new ushort[w * h];
            // Two bytes for each 16-bit sample of a t x t tile.
            var tile = new byte[t * t * 2];
            for (int ty = 0; ty < h; ty += t)
                for (int tx = 0; tx < w; tx += t)
                {
                    // ReadTile takes the pixel coordinates of the tile's top-left corner and fills
                    // the whole tile buffer, even for tiles that hang over the image edge.
                    tiff.ReadTile(tile, 0, tx, ty, 0, 0);
                    // The bounds on y and x clip tiles at the right and bottom edges: with a width
                    // of 400 and t = 32, the last tile column starts at 384 and copies only x =
                    // 0..15.
                    for (int y = 0; y < t && ty + y < h; y++)
                        for (int x = 0; x < t && tx + x < w; x++)
                            pixels[(ty + y) * w + tx + x] = BitConverter.ToUInt16(tile, 2 * (y * t + x));
                }
            return pixels;
        }

        [Fact]
        public void ScanManifest_GivesChannelsGridAndFileNames()
        {
            var scan = _f.Scan;
            Assert.Equal(new[] { "GREEN", "FL" }, scan.ImageChannels);
            // Four columns by two rows give the eight FOVs, all in one block.
            Assert.Equal((4, 2, 8, 1), (scan.Cols, scan.Rows, scan.FovCount, scan.GetBlockCount()));
            // Numbering is row by row across four columns: row 1, column 1 gives 1 * 4 + 1 = 5.
            Assert.Equal(5, scan.FovNumber(1, 1));
            Assert.True(scan.FovExist(1, 0, out var tile));
            // For FOV 1 the FL channel's file carries _w2 and _s1, so the s index follows the FOV
            // number.
            Assert.Equal(Path.Combine(_f.Dir, $"{scan.ScanId}_w2_s1_t1.tif"), tile["FL"]);
            // The GREEN file of FOV 1 differs from the first FOV's file only in its s index.
            Assert.Equal(tile["GREEN"], scan.FirstFovFilename().Replace("_s0_", "_s1_"));
        }

        [Fact]
        public void Preloader_CorrectsShadingAndEstimatesBackground()
        {
            var settings = Jobs.StitchSettings();
            using var preloader = Jobs.Preload(_f.Scan, settings);
            // Only column 1 of GREEN is loaded, so the FOV at (1, 0) is available here, while FL,
            // which is never loaded, is not.
            preloader.LoadColumnBuffer("GREEN", 1);
            using var fov = preloader[_f.Scan.GetScanTileAtPoint(new ScanLocation(1, 0))["GREEN"]].ToImage<Gray, ushort>();
            foreach (var (x, y) in new[] { (0, 0), (64, 48), (127, 95) })
                Assert.InRange(fov.Data[y, x, 0] - DemoScanFile.Signal(1, DemoScanFile.StepX + x, y), -2, 2);
            // An FL FOV was never loaded, and the indexer returns null for it rather than
            // throwing.
            Assert.Null(preloader[_f.Scan.GetScanTileAtPoint(new ScanLocation(0, 0))["FL"]]);
            // The raw background image's median (150 shaded, plus the dark level) is below GREEN's ceiling.
            Assert.InRange(preloader.GetBackground("GREEN"), 230, 250);
        }

        [Fact]
        public void Stitching_PlacesAndBlendsTilesIntoTheTiledTiff()
        {
            // Level 0 is the full-resolution mosaic, 448 pixels wide, hence the y * 448 + x
            // indexing below.
            var pixels = Level(_f.Tiled, 0);
            // Inside single FOVs, in the overlaps of two and of four FOVs: the signal, continuous.
            foreach (var (x, y) in new[] { (10, 10), (110, 40), (40, 90), (112, 92), (10, 170), (420, 170) })
                Assert.InRange(pixels[y * 448 + x] - DemoScanFile.Signal(1, x, y), -3, 3);
            // Outside every FOV: the clear colour, the channel's background.
            Assert.Equal(242, pixels[190 * 448 + 440], 10.0);
        }

        [Fact]
        public async Task Pyramids_AddHalfResolutionLevels()
        {
            // BuildPyramid rewrites the file it is given, so it works on a copy and the shared
            // stitched TIFF stays single-level.
            var pyramid = _f.Copy("pyramid.tif");
            new TiffConverter().BuildPyramid("GREEN", pyramid, Jobs.Logger);
            var dims = new PyramidalTiffDimensions(pyramid);
            // Two zoom levels are the full mosaic plus one half-resolution level.
            Assert.Equal(2, dims.ZoomLevels);
            var half = Level(pyramid, 1);
            // The half level is 224 wide, and its pixel (30, 20) covers full-resolution (60, 40).
            Assert.InRange(half[20 * 224 + 30] - DemoScanFile.Signal(1, 60, 40), -4, 4);
            using (var tiff = Tiff.Open(pyramid, "r"))
            {
                float full = tiff.GetField(TiffTag.XRESOLUTION)[0].ToFloat();
                tiff.SetDirectory(1);
                // Each level halves the X resolution along with the pixel count, so the physical
                // width in millimetres stays the same.
                Assert.Equal(full / 2, tiff.GetField(TiffTag.XRESOLUTION)[0].ToFloat(), 0);
            }

            var vips = Path.Combine(_f.Dir, "vips.tif");
            // The NetVips-based writer reads a fresh copy and writes its pyramid to vips.tif.
            await TiffPyramidWriter.CreatePyramidAsync(_f.Copy("vips_source.tif"), vips);
            var vipsDims = new PyramidalTiffDimensions(vips);
            // The written pyramid keeps the full 448 x 192 size as its first level.
            Assert.Equal((448, 192, 5), (vipsDims.Width, vipsDims.Height, vipsDims.ZoomLevels));
            // Both writers must agree on physical width to three decimals.
            Assert.Equal(dims.PhysicalSizeXinMM, vipsDims.PhysicalSizeXinMM, 3);

            // An image under one tile is a pyramid of one level; its resolution in inches is kept (3.25 px/mm).
            var small = Path.Combine(_f.Dir, "small.tif");
            NetVips.Image.NewFromFile(_f.Tiled).Crop(0, 0, 20, 20).Tiffsave(small, tile: true, tileWidth: 32, tileHeight: 32,
                resunit: NetVips.Enums.ForeignTiffResunit.Inch, xres: 3.25, yres: 3.25);
            await TiffPyramidWriter.CreatePyramidAsync(small, vips);
            vipsDims = new PyramidalTiffDimensions(vips);
            Assert.Equal((20, 20, 1), (vipsDims.Width, vipsDims.Height, vipsDims.ZoomLevels));
            // 20 px at 3.25 px/mm gives 20 / 3.25, about 6.154 mm.
            Assert.Equal(20 / 3.25, vipsDims.PhysicalSizeXinMM, 3);

            // A 12-bit source, which NetVips cannot load, fails in place and keeps its own name.
            var twelveBit = Path.Combine(_f.Dir, "twelve_bit.tif");
            using (var tiff = Tiff.Open(twelveBit, "w"))
            {
                // A single 16 x 16 tile at 12 bits per sample needs 16 * 16 * 12 / 8 = 384 bytes,
                // the size written raw below.
                tiff.SetField(TiffTag.IMAGEWIDTH, 16); tiff.SetField(TiffTag.IMAGELENGTH, 16); tiff.SetField(TiffTag.BITSPERSAMPLE, 12);
                tiff.SetField(TiffTag.TILEWIDTH, 16); tiff.SetField(TiffTag.TILELENGTH, 16);
                tiff.SetField(TiffTag.XRESOLUTION, 100.0); tiff.SetField(TiffTag.YRESOLUTION, 100.0);
                tiff.WriteRawTile(0, new byte[384], 384);
            }
            // With no output path given, a failed conversion must throw and still leave the source
            // under its own name.
            await Assert.ThrowsAnyAsync<Exception>(() => TiffPyramidWriter.CreatePyramidAsync(twelveBit));
            Assert.True(File.Exists(twelveBit));
        }

        [Fact]
        public void PartialTileColumn_IsStitchedConvertedAndNotHalved()
        {
            // 400 px wide: 12.5 tiles of 32.
            var grid = new DemoGridCreator(_f.Scan, Jobs.TiffTileSize).CreateGrid();
            // Overriding OverallWidth clips the mosaic, so its last tile column, 384..415, lies
            // only partly inside the image.
            grid.OverallWidth = 400;
            var tiled = Path.Combine(_f.Dir, "partial.tif");
            var settings = Jobs.StitchSettings();
            using (var preloader = Jobs.Preload(_f.Scan, settings))
                Jobs.StitchToTiledTiff(_f.Scan, grid, preloader, settings, "GREEN", tiled);
            var pixels = Level(tiled, 0);
            // Both points fall in the partial last tile column, one in each FOV row.
            foreach (var (x, y) in new[] { (390, 40), (398, 170) })
                Assert.InRange(pixels[y * 400 + x] - DemoScanFile.Signal(1, x, y), -3, 3);

            var striped = Path.Combine(_f.Dir, "partial_striped.tif");
            new TiffConverter().TiledTiffToStripedTiff("GREEN", tiled, striped, Jobs.Logger);
            // Striped output must hold the same values as the tiled source, including the partial
            // column at x = 398.
            using (var image = ImageIO.OpenImage(striped, out _))
                foreach (var (x, y) in new[] { (398, 10), (200, 100), (390, 170) })
                    Assert.Equal(pixels[y * 400 + x], image.Data[y, x, 0]);

            // Not a whole number of tiles: no half-resolution level.
            new TiffConverter().BuildPyramid("GREEN", tiled, Jobs.Logger);
            Assert.Equal(1, new PyramidalTiffDimensions(tiled).ZoomLevels);
        }

        [Fact]
        public void TilesLeftOfAndAboveTheOrigin_AreCopiedFromTheirInImagePart()
        {
            var grid = new DemoGridCreator(_f.Scan, Jobs.TiffTileSize).CreateGrid();
            // Every placed FOV moves 10 px left and up, so the first row and column start at -10
            // and only their in-image part lands in the mosaic; null slots in the grid are
            // skipped.
            foreach (var item in grid.StitchGridItems.Where(i => i != null))
                item.DestRect = new RectangleF(item.DestRect.X - 10, item.DestRect.Y - 10, item.DestRect.Width, item.DestRect.Height);
            var tiled = Path.Combine(_f.Dir, "shifted.tif");
            var settings = Jobs.StitchSettings();
            using (var preloader = Jobs.Preload(_f.Scan, settings))
                Jobs.StitchToTiledTiff(_f.Scan, grid, preloader, settings, "GREEN", tiled);
            // After the shift, mosaic pixel (10, 10) shows what the signal holds at (20, 20).
            Assert.InRange(Level(tiled, 0)[10 * 448 + 10] - DemoScanFile.Signal(1, 20, 20), -3, 3);
        }

        [Fact]
        public void Conversions_StripedAndMultipage()
        {
            var striped = Path.Combine(_f.Dir, "striped.tif");
            new TiffConverter().TiledTiffToStripedTiff("GREEN", _f.Tiled, striped, Jobs.Logger);
            using (var image = ImageIO.OpenImage(striped, out var ok))
            {
                Assert.True(ok);
                var tiled = Level(_f.Tiled, 0);
                Assert.Equal(tiled[100 * 448 + 200], image.Data[100, 200, 0]);
                // (447, 191) is the mosaic's last pixel, so the bottom-right edge survives the
                // conversion.
                Assert.Equal(tiled[191 * 448 + 447], image.Data[191, 447, 0]);
            }
            Assert.Equal(15385, TiffConverter.CalculateScaleResolution(0.5, 0.325));
        }

        [Fact]
        public void Display_GammaScalingAndEqualizingLuts()
        {
            using var image = new Image<Gray, ushort>(3, 1);
            // Three pixels: one at the range minimum, one a quarter of the way into 100..1100, and
            // one far above the maximum.
            image.Data[0, 0, 0] = 100; image.Data[0, 1, 0] = 350; image.Data[0, 2, 0] = 2000;
            using var display = Jobs.DisplayImage(image, new Range<int> { Minimum = 100, Maximum = 1100 });
            using var eight = display.ToImage<Gray, byte>();
            // The ends clamp to 0 and 255, and 350 maps to 146 rather than the linear 64, so the
            // mapping is not linear.
            Assert.Equal(new byte[] { 0, 146, 255 }, new[] { eight.Data[0, 0, 0], eight.Data[0, 1, 0], eight.Data[0, 2, 0] });

            var settings = Jobs.StitchSettings();
            // A scaling LUT of 0.1 multiplies each value, so 100, 350 and 2000 become 10, 35 and
            // 200, all below the 255 cap.
            settings.ChannelHistograms["GREEN"] = Histogram.GetScalingLUT(0.1);
            using var scanImage = new ScanImage(image.Mat, "GREEN", settings);
            using var scaled = scanImage.Get8bitImage().ToImage<Gray, ushort>();
            Assert.Equal(new ushort[] { 10, 35, 200 }, new[] { scaled.Data[0, 0, 0], scaled.Data[0, 1, 0], scaled.Data[0, 2, 0] });

            var levels = new Histogram();
            levels.UpdateHistogram(image);
            var equalized = Histogram.GetEqualizedHistogram(levels);
            // With three distinct values of one pixel each, equalisation spreads them evenly: 0,
            // 65535 / 2 truncated to 32767, and 65535.
            Assert.Equal(new double[] { 0, 32767, 65535 }, new[] { equalized._data[100], equalized._data[350], equalized._data[2000] });
        }

        [Fact]
        public void DisplayTile_ColorisesTheRequestedRegion()
        {
            var pyramid = _f.Copy("tile_pyramid.tif");
            new TiffConverter().BuildPyramid("GREEN", pyramid, Jobs.Logger);
            var range = new Range<int> { Minimum = 1000, Maximum = 2000 };
            // Tile (1, 1) of the finest level in RAW format is 64 x 64 pixels of three bytes each.
            var raw = Jobs.DisplayTile(pyramid, _f.Dir, range, 1, 1, TileOutputFormat.RAW);
            Assert.Equal(64 * 64 * 3, raw.Length);
            // Pixel (64, 64) holds 1000 + 4*64 + 2*64 = 1384: green (254/1000 per unit), no blue or red.
            Assert.Equal(new byte[] { 0, 98, 0 }, raw.Take(3).ToArray(), new Tolerance());
            using var png = new Bitmap(new MemoryStream(Jobs.DisplayTile(pyramid, _f.Dir, range, 1, 1, TileOutputFormat.PNG)));
            Assert.Equal(new Size(64, 64), png.Size);

            // Three brightfield layers show DAPI (range 0..1, full) in red and Cy5 (range 60000..65000, none) in blue.
            var display = new DisplayProperties(Jobs.Logger);
            var ranges = new[] { new Range<int> { Minimum = 0, Maximum = 1 }, range, new Range<int> { Minimum = 60000, Maximum = 65000 } };
            // Three channel ranges, one per layer, set up the display LUT before the tile object
            // uses it.
            display.UpdateDisplayLUT(ranges, null);
            using var grid = new TalviTo.Common.Image.Alignment.AlignmentGrid(Path.Combine(_f.Dir, "identity.grid"));
            using var hgt = new TalviTo.Common.Image.Alignment.HierarchicalGridTransformation();
            // The same pyramid serves all three layers, so only the ranges tell them apart; the
            // identity grid and an empty Matrix leave positions unchanged.
            using var bf = new ScanDisplayTile(Jobs.Logger, new[] { pyramid, pyramid, pyramid }, new[] { Channel.DAPI, Channel.Cy3, Channel.Cy5 }, ranges,
                new Mat?[3], null, display, grid, new System.Drawing.Drawing2D.Matrix(), hgt, 0, 64);
            var bgr = bf.GetDisplayImageAsync(1, 1, bf.NumLevels, TileOutputFormat.RAW).Result;
            // Checks the first pixel's blue byte (Cy5, range above the signal, so 0) and red byte
            // (DAPI, saturated, so 255).
            Assert.Equal((0, 255), (bgr[0], bgr[2]));
        }

        /// <summary>
        /// Compares bytes within 1; the constant hash code makes any hash-based comparison fall
        /// back to Equals.
        /// </summary>
        private class Tolerance : IEqualityComparer<byte>
        {
            public bool Equals(byte a, byte b) => Math.Abs(a - b) <= 1;
            public int GetHashCode(byte b) => 0;
        }

        [Fact]
        public void BrightField_ClassifiesTheStainAndMatchesItsHistograms()
        {
            using var dab = Jobs.StainImage(120, 32, out var dabHsv);
            var counts = new Dictionary<BrightFieldType, int>();
            // PickReference tallies pixels per stain type into counts and reports the winning
            // type.
            BrightField.PickReference(dabHsv, counts, out var type, null);
            Assert.Equal(BrightFieldType.DAB, type);
            // Background in neither hue range outnumbers the stain, which still covers over 20%.
            for (int y = 0; y < 19; y++) for (int x = 0; x < 32; x++) dabHsv.Data[y, x, 0] = 60;
            // counts is passed in and reused, so it is cleared before the second classification.
            counts.Clear();
            BrightField.PickReference(dabHsv, counts, out type, null);
            Assert.Equal(BrightFieldType.DAB, type);

            // A darker H&E image is matched onto the H&E reference's histograms.
            using var he = Jobs.StainImage(150, 64, out var heHsv);
            using var darker = new Image<Bgr, byte>(64, 64);
            for (int y = 0; y < 64; y++) for (int x = 0; x < 64; x++) for (int c = 0; c < 3; c++)
                darker.Data[y, x, c] = (byte)(he.Data[y, x, c] / 2);
            var brightField = new BrightField();
            using var matched = Jobs.MatchBrightField(brightField, darker, heHsv, _f.Dir, out type).ToImage<Bgr, byte>();
            Assert.Equal(BrightFieldType.HE, type);
            Assert.True(brightField.HasLUTs());
            // Average of one channel over all 64 x 64 pixels, with p / 64 as the row and p % 64 as
            // the column.
            double Mean(Image<Bgr, byte> i, int c) => Enumerable.Range(0, 64 * 64).Average(p => i.Data[p / 64, p % 64, c]);
            // GetBrightField matches and applies in one call.
            using var direct = brightField.GetBrightField(darker.Mat).ToImage<Bgr, byte>();
            for (int c = 0; c < 3; c++)
            {
                // Matching must bring each channel's mean back to within 4 of the H&E reference.
                Assert.InRange(Mean(matched, c) - Mean(he, c), -4, 4);
                // GetBrightField, reusing the LUTs set by the call above, must give exactly the
                // same means.
                Assert.Equal(Mean(matched, c), Mean(direct, c));
            }
        }
    }
}
