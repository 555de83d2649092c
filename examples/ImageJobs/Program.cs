/*
 * Main builds a demo scan under the output folder and opens it, then stitches each channel into a
 * tiled TIFF. From GREEN_tiled.tif it makes a striped copy and two pyramids (the library's
 * BuildPyramid and TiffPyramidWriter), reports their dimensions, and writes display PNGs and a
 * pyramid tile. It finishes with a brightfield classification of a synthetic stained image. Every
 * later step reads GREEN_tiled.tif, so the stitching loop must run first and the scan must have a
 * GREEN channel.
 */
using BitMiracle.LibTiff.Classic;
using Emgu.CV;
using Emgu.CV.Structure;
using TalviTo.Common.Image.Core;
using TalviTo.Common.Image.Core.Processing;
using TalviTo.Common.Image.Data.Enums;
using TalviTo.Common.Image.Processing;

namespace ImageJobs
{
    /// <summary>
    /// Runs the image libraries' jobs on a small scan it makes: ImageJobs.exe [output folder].
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // A relative folder is resolved against the current directory, and the default is
            // image-jobs-output.
            var dir = Path.GetFullPath(args.Length > 0 ? args[0] : "image-jobs-output");
            var manifest = DemoScanFile.Make(Path.Combine(dir, "scan"));
            var scan = new DemoScanFile(manifest);
            Console.WriteLine($"Scan {scan.ScanId}: channels {string.Join(",", scan.ImageChannels)}, {scan.Cols}x{scan.Rows} FOVs, {scan.FovCount} stages");

            var settings = Jobs.StitchSettings();
            // The grid uses the same tile size as StitchToTiledTiff, so its overall size is a
            // whole, even number of tiles; for the demo this is 448x192.
            var grid = new DemoGridCreator(scan, Jobs.TiffTileSize).CreateGrid();
            // One preloader serves all channels and is disposed only after the last channel is
            // stitched.
            using (var preloader = Jobs.Preload(scan, settings))
            {
                foreach (var channel in scan.ImageChannels)
                {
                    Console.WriteLine($"Background {channel}: {preloader.GetBackground(channel)} (std {preloader.GetStdBackground(channel):0.0})");
                    var tiled = Path.Combine(dir, $"{channel}_tiled.tif");
                    Jobs.StitchToTiledTiff(scan, grid, preloader, settings, channel, tiled);
                    Console.WriteLine($"Stitched {channel}: {tiled} ({grid.OverallWidth}x{grid.OverallHeight})");
                }
            }

            // This path is the file written at the stitching step for the channel named GREEN.
            var green = Path.Combine(dir, "GREEN_tiled.tif");
            var converter = new TiffConverter();
            var striped = Path.Combine(dir, "GREEN_striped.tif");
            converter.TiledTiffToStripedTiff("GREEN", green, striped, Jobs.Logger);
            Console.WriteLine($"Striped copy: {striped}");

            var pyramid = Path.Combine(dir, "GREEN_pyramid.tif");
            // BuildPyramid appends its levels to the file it is given, so it works on a copy and
            // GREEN_tiled.tif stays a single-level source.
            File.Copy(green, pyramid, true);
            converter.BuildPyramid("GREEN", pyramid, Jobs.Logger);
            var vipsSource = Path.Combine(dir, "GREEN_vips_source.tif");
            File.Copy(green, vipsSource, true);
            var vipsPyramid = Path.Combine(dir, "GREEN_vips_pyramid.tif");
            // The writer is async, and Wait blocks until the vips pyramid file is complete.
            TiffPyramidWriter.CreatePyramidAsync(vipsSource, vipsPyramid).Wait();
            foreach (var file in new[] { pyramid, vipsPyramid })
            {
                var dims = new PyramidalTiffDimensions(file);
                Console.WriteLine($"Pyramid {Path.GetFileName(file)}: {dims.Width}x{dims.Height}, {dims.ZoomLevels} levels, tiles {dims.TileSize} ({dims.TileCols}x{dims.TileRows}), {dims.PhysicalSizeXinMM:0.0000}x{dims.PhysicalSizeYinMM:0.0000} mm");
            }

            using (var stitched = ImageIO.OpenImage(striped, out _))
            {
                var histogram = new Histogram();
                histogram.UpdateHistogram(stitched);
                // The display range runs from half the median up to the level MaxContrast picks
                // over the full 16-bit range.
                var range = new Range<int> { Minimum = Statistics.Median(stitched) / 2, Maximum = new DisplayProperties(Jobs.Logger).MaxContrast(stitched, 0, 65535, 0.001) };
                Console.WriteLine($"Histogram: mode {histogram.GetMode()}, median {Statistics.Median(stitched)}, display range {range}");
                using (var display = Jobs.DisplayImage(stitched, range))
                    display.Save(Path.Combine(dir, "GREEN_display.png"));
                // The scaling factor maps the range maximum to 255; for example, a maximum of 4000
                // gives 0.06375. It is stored under GREEN so that ScanImage, built with these
                // settings, can use it.
                settings.ChannelHistograms["GREEN"] = Histogram.GetScalingLUT(255.0 / range.Maximum);
                using (var scanImage = new ScanImage(stitched.Mat, "GREEN", settings))
                using (var eightBit = scanImage.Get8bitImage())
                    eightBit.Save(Path.Combine(dir, "GREEN_8bit.png"));
                var tile = Jobs.DisplayTile(pyramid, dir, range, 1, 1, TileOutputFormat.PNG);
                File.WriteAllBytes(Path.Combine(dir, "GREEN_tile_1_1.png"), tile);
                Console.WriteLine($"Display images: GREEN_display.png, GREEN_8bit.png, tile GREEN_tile_1_1.png ({tile.Length} bytes)");
            }

            // Hue 150 is the same hue as the H&E reference that MatchBrightField generates.
            using (var stained = Jobs.StainImage(150, 64, out var hsv))
            using (var matched = Jobs.MatchBrightField(new BrightField(), stained, hsv, dir, out var type))
            {
                matched.Save(Path.Combine(dir, "brightfield_matched.png"));
                Console.WriteLine($"Brightfield: {type}, matched image brightfield_matched.png");
            }
            Console.WriteLine($"Done: {dir}");
            return 0;
        }
    }
}
