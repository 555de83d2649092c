/*
 * Checks image pyramids and alignment end to end, using TIFF files that LibTiff writes into the
 * test's temporary folder. One test writes a two-page pyramid and checks the level counts, the
 * tile size, the physical spacing of each level, a read that runs past an edge, and a synthesized
 * half-size level. The other stacks an affine matrix, a text alignment grid and a one-level
 * hierarchical grid, each a plain translation. It then checks that a region of the aligned image
 * is the source moved by the sum of the three.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using BitMiracle.LibTiff.Classic;
using TalviTo.Common.Image.Alignment;
using Xunit;

namespace TalviTo.Tests.Alignment
{
    public class AlignmentTests : TempFolder
    {
        // Writes 16-bit tiled pages (16x16 tiles), one per level, 10000 px/cm at level 0.
        private string WriteTiff(string name, params (int Size, Func<int, int, ushort> Value)[] pages)
        {
            var path = Path.Combine(Folder, name);
            using (var tif = Tiff.Open(path, "w"))
            {
                foreach (var page in pages)
                {
                    tif.SetField(TiffTag.IMAGEWIDTH, page.Size);
                    tif.SetField(TiffTag.IMAGELENGTH, page.Size);
                    tif.SetField(TiffTag.BITSPERSAMPLE, 16);
                    tif.SetField(TiffTag.SAMPLESPERPIXEL, 1);
                    tif.SetField(TiffTag.PHOTOMETRIC, Photometric.MINISBLACK);
                    tif.SetField(TiffTag.PLANARCONFIG, PlanarConfig.CONTIG);
                    tif.SetField(TiffTag.TILEWIDTH, 16);
                    tif.SetField(TiffTag.TILELENGTH, 16);
                    tif.SetField(TiffTag.RESOLUTIONUNIT, ResUnit.CENTIMETER);
                    // Resolution scales with the page size, so every page spans the same physical
                    // width. For the 32-pixel page of a 64-pixel pyramid this gives 5000 px/cm, or
                    // 0.002 mm per pixel.
                    tif.SetField(TiffTag.XRESOLUTION, 10000f * page.Size / pages[0].Size);
                    tif.SetField(TiffTag.YRESOLUTION, 10000f * page.Size / pages[0].Size);
                    var tile = new byte[16 * 16 * 2];
                    // Only whole tiles are written, so page sizes must be multiples of 16, as 64
                    // and 32 are here.
                    for (int ty = 0; ty < page.Size; ty += 16)
                    {
                        for (int tx = 0; tx < page.Size; tx += 16)
                        {
                            for (int i = 0; i < 256; i++)
                            {
                                // Bytes i*2 and i*2+1 of the tile hold pixel (i % 16, i / 16),
                                // whose value is taken at page position (tx + i % 16, ty + i /
                                // 16).
                                BitConverter.GetBytes(page.Value(tx + i % 16, ty + i / 16)).CopyTo(tile, i * 2);
                            }
                            tif.WriteTile(tile, tx, ty, 0, 0);
                        }
                    }
                    // Each WriteDirectory ends a page, so pages[0] becomes directory 0 and each
                    // further page becomes the next directory.
                    tif.WriteDirectory();
                }
            }
            return path;
        }

        private static ushort[] Pixels(Emgu.CV.Mat mat)
        {
            // Assumes a single-channel 16-bit Mat, whose Rows*Cols samples are copied row by row.
            var data = new ushort[mat.Rows * mat.Cols];
            mat.CopyTo(data);
            return data;
        }

        [Fact]
        public void ImageFileHandle_ReportsFileAndSynthesizedLevels()
        {
            var file = WriteTiff("pyramid.tif",
                (64, (x, y) => (ushort)(x + 100 * y)),
                (32, (x, y) => (ushort)(10 * (x / 2) + 1000 * (y / 2))));

            // Without synthesis, only the two file pages count as levels, and the tile size is the
            // file's 16x16.
            using (var plain = new ImageFileHandle(file, false))
            {
                Assert.Equal(2, plain.GetNumLevels());
                Assert.Equal(new Size(16, 16), plain.GetTileSize());
            }
            using (var handle = new ImageFileHandle(file, true))
            {
                // With synthesis, a third level of 16x16 follows, because 32x32 does not fit in
                // one 16x16 tile while 16x16 does.
                Assert.Equal(3, handle.GetNumLevels());
                Assert.Equal(new Size(16, 16), handle.GetExtents(2));
                // Level 0 at 10000 px/cm gives 10 mm / 10000 = 0.001 mm per pixel. Levels 1 and 2
                // keep the same physical size, which gives 0.002 and 0.004 mm.
                Assert.Equal(0.001f, handle.GetSpacings(0).Width, 6);
                Assert.Equal(0.002f, handle.GetSpacings(1).Height, 6);
                Assert.Equal(0.004f, handle.GetSpacings(2).Width, 6);
                // At level 1 a pixel holds 10*(x/2) + 1000*(y/2). So x 30 and 31 at y 0 both read
                // 10*15 = 150, while x 32 and 33 lie past the 32-pixel edge.
                using (var level1 = handle.GetSubImage(new Rectangle(30, 0, 4, 1), 1))
                {
                    // The part beyond the level's right edge reads 0.
                    Assert.Equal(new ushort[] { 150, 150, 0, 0 }, Pixels(level1));
                }
                using (var level2 = handle.GetImage(2))
                {
                    // Level-2 pixel (3, 5) covers level-1 pixels x 6..7, y 10..11. All four hold
                    // 10*3 + 1000*5, because the level-1 values were built from x/2 and y/2, so
                    // their mean is exactly that value.
                    Assert.Equal(10 * 3 + 1000 * 5, Pixels(level2)[5 * 16 + 3]);
                }
            }
        }

        [Fact]
        public void AlignedFileHandle_ShiftsByAffineGridAndHierarchicalLevels()
        {
            var file = WriteTiff("source.tif", (64, (x, y) => (ushort)(1000 + x + 100 * y)));
            var gridFile = Path.Combine(Folder, "grid.txt");
            // A 2x2 grid of nodes 64 pixels apart starting at the origin, each displacing by (3,
            // 4), so the grid is a uniform shift everywhere.
            File.WriteAllText(gridFile, "# cols rows spacing offset, then dx dy per node\n2 2 64 64 0 0\n3 4\n3 4\n3 4\n3 4\n");
            var bytes = new MemoryStream();
            using (var writer = new BinaryWriter(bytes))
            {
                // Header ints: one level, then a lattice of 2 by 2 nodes.
                foreach (var n in new[] { 1, 2, 2 }) writer.Write(n);
                // A spacing of 64x64 and an offset of (0, 0), then the four nodes of the one
                // level, each with displacement (1, 0).
                foreach (var f in new[] { 64f, 64f, 0f, 0f, 1f, 0f, 1f, 0f, 1f, 0f, 1f, 0f }) writer.Write(f);
            }

            // Matrix(1, 0, 0, 1, 2, 0) is the identity with a translation of (2, 0).
            using (var grid = new AlignmentGrid(gridFile))
            using (var hgt = new HierarchicalGridTransformation(bytes.ToArray()))
            using (var affine = new Matrix(1, 0, 0, 1, 2, 0))
            using (var aligned = new AlignedFileHandle(file, grid, affine, hgt, 0))
            using (var region = aligned.GetSubImage(new Rectangle(10, 20, 8, 8), 0))
            {
                Assert.Equal(1, hgt.GetNumLevels());
                var pixels = Pixels(region);
                // Shifted by (2 + 3 + 1, 0 + 4 + 0): aligned (x, y) shows source (x - 6, y - 4).
                for (int i = 0; i < 64; i++)
                {
                    // Region pixel i lies at aligned (10 + i % 8, 20 + i / 8). The source points
                    // it maps to, x 4..11 and y 16..23, all lie inside the 64-pixel image, so no
                    // pixel reads 0.
                    Assert.Equal(1000 + (10 + i % 8 - 6) + 100 * (20 + i / 8 - 4), pixels[i]);
                }
            }
        }
    }
}
