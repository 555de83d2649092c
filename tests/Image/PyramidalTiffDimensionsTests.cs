/*
 * Writes small tiled 16-bit TIFFs with chosen resolution tags to temporary files. Then checks the
 * spacing PyramidalTiffDimensions derives for the first level: an inch-based resolution converts,
 * 96 per inch is handled as a case of its own, and a missing unit is rejected.
 */
using BitMiracle.LibTiff.Classic;
using TalviTo.Common.Image.Core;
using Xunit;

namespace TalviTo.Tests.Image
{
    public class PyramidalTiffDimensionsTests
    {
        // Writes a tiled 16-bit TIFF with one directory per (width, height) level.
        private static string WriteTiff(ResUnit unit, float resolution, params (int W, int H)[] levels)
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".tif");
            using (var tif = Tiff.Open(path, "w"))
            {
                foreach (var (w, h) in levels)
                {
                    tif.SetField(TiffTag.IMAGEWIDTH, w);
                    tif.SetField(TiffTag.IMAGELENGTH, h);
                    tif.SetField(TiffTag.BITSPERSAMPLE, 16);
                    tif.SetField(TiffTag.SAMPLESPERPIXEL, 1);
                    tif.SetField(TiffTag.PHOTOMETRIC, Photometric.MINISBLACK);
                    tif.SetField(TiffTag.TILEWIDTH, 256);
                    tif.SetField(TiffTag.TILELENGTH, 256);
                    tif.SetField(TiffTag.RESOLUTIONUNIT, unit);
                    tif.SetField(TiffTag.XRESOLUTION, resolution);
                    tif.SetField(TiffTag.YRESOLUTION, resolution);
                    // 16 bits per sample is 2 bytes, so one full 256 × 256 tile takes 131072
                    // bytes.
                    var tile = new byte[256 * 256 * 2];
                    // Every tile is written before WriteDirectory ends the level; a 256 × 256
                    // level has one tile.
                    for (int t = 0; t < tif.NumberOfTiles(); t++)
                        tif.WriteEncodedTile(t, tile, tile.Length);
                    tif.WriteDirectory();
                }
            }
            return path;
        }

        /// <summary>
        /// The spacing is read by property name through reflection, so the test relies only on it
        /// having a property that converts to double.
        /// </summary>
        private static double Axis(object spacing, string axis) => Convert.ToDouble(spacing.GetType().GetProperty(axis).GetValue(spacing));

        [Fact]
        public void ResolutionUnitRules()
        {
            var inch = WriteTiff(ResUnit.INCH, 254f, (256, 256));
            // 25.4 / 254 = 0.1, checked to 6 decimal places.
            Assert.Equal(0.1, Axis(new PyramidalTiffDimensions(inch).Spacings[0], "X"), 6);
            var dpi96 = WriteTiff(ResUnit.INCH, 96f, (256, 256));
            // The expected 10/30769 is not 25.4/96, so 96 per inch does not go through the plain
            // inch conversion.
            Assert.Equal(10.0 / 30769, Axis(new PyramidalTiffDimensions(dpi96).Spacings[0], "X"), 9);
            var none = WriteTiff(ResUnit.NONE, 1f, (256, 256));
            // ResUnit.NONE gives no physical unit and makes the constructor throw FormatException.
            Assert.Throws<FormatException>(() => new PyramidalTiffDimensions(none));
            foreach (var p in new[] { inch, dpi96, none }) File.Delete(p);
        }
    }
}
