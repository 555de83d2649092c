// Stand-in for the native rennedex library (not in the repository), written from part 008's calls.
// Serves regions of a TIFF (pyramid synthesized as needed) resampled into the aligned frame. In
// level-0 pixels, a source point p lands at q = A(p) + d(q), where A is the affine and d the sum of
// the grid's displacement and those of the hierarchical levels 0..alignmentLevel, all taken at the
// aligned point q; so each output pixel q reads the source at p = A^-1(q - d(q)), bilinearly, at the
// requested pyramid level. Outside the source the output is 0.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace rennedex
{
    public class AlignedFileHandle : IDisposable
    {
        private ImageFileHandle _file;
        private readonly DisplacementField[] _fields;
        // Inverse affine: x = i[0]*u + i[2]*v + i[4], y = i[1]*u + i[3]*v + i[5].
        private readonly double[] _inverse;

        public AlignedFileHandle(string filename, Grid grid, Matrix affine, HierarchicalGridTransformation hgt, int alignmentLevel)
        {
            _file = new ImageFileHandle(filename, true);
            _fields = new[] { grid.Field }
                .Concat(hgt?.Levels.Take(Math.Max(0, alignmentLevel + 1)) ?? Enumerable.Empty<DisplacementField>())
                .ToArray();
            var m = affine.Elements;
            double det = (double)m[0] * m[3] - (double)m[1] * m[2];
            _inverse = new[]
            {
                m[3] / det, -m[1] / det, -m[2] / det, m[0] / det,
                (m[2] * m[5] - m[3] * m[4]) / det, (m[1] * m[4] - m[0] * m[5]) / det
            };
        }

        public int numLevels()
        {
            return _file.numLevels();
        }

        public SizeF spacings(int level)
        {
            return _file.spacings(level);
        }

        public bool IsValid()
        {
            return _file != null && _file.m_ImageFileHandle != IntPtr.Zero;
        }

        public ImageBuffer subImage(Rectangle region_px, int level)
        {
            var full = _file.extents(0);
            var size = _file.extents(level);
            double sx = (double)full.Width / size.Width, sy = (double)full.Height / size.Height;

            // Source position (in level pixels) of every output pixel centre.
            int count = region_px.Width * region_px.Height;
            var px = new double[count];
            var py = new double[count];
            for (int y = 0; y < region_px.Height; y++)
            {
                for (int x = 0; x < region_px.Width; x++)
                {
                    double qx = (region_px.X + x + 0.5) * sx - 0.5, qy = (region_px.Y + y + 0.5) * sy - 0.5;
                    double u = qx, v = qy;
                    foreach (var field in _fields)
                    {
                        var d = field.Sample(qx, qy);
                        u -= d.X;
                        v -= d.Y;
                    }
                    int i = y * region_px.Width + x;
                    px[i] = ((_inverse[0] * u + _inverse[2] * v + _inverse[4]) + 0.5) / sx - 0.5;
                    py[i] = ((_inverse[1] * u + _inverse[3] * v + _inverse[5]) + 0.5) / sy - 0.5;
                }
            }

            var depth = _file.PixelDepth;
            int channels = _file.Channels;
            var result = new byte[count * channels * ImageBuffer.BytesOf(depth)];
            if (count > 0)
            {
                // Read the source box these positions need, clipped to the level.
                int left = Math.Max(0, (int)Math.Floor(px.Min())), top = Math.Max(0, (int)Math.Floor(py.Min()));
                int right = Math.Min(size.Width, (int)Math.Floor(px.Max()) + 2), bottom = Math.Min(size.Height, (int)Math.Floor(py.Max()) + 2);
                if (right > left && bottom > top)
                {
                    var box = new Rectangle(left, top, right - left, bottom - top);
                    var source = _file.ReadRegion(box, level);
                    for (int i = 0; i < count; i++)
                    {
                        for (int c = 0; c < channels; c++)
                        {
                            ImageBuffer.SetSample(result, i * channels + c, depth, Bilinear(source, box, px[i], py[i], c, channels, depth));
                        }
                    }
                }
            }
            return new ImageBuffer(result, region_px.Size, depth, (uint)channels);
        }

        private static double Bilinear(byte[] source, Rectangle box, double x, double y, int c, int channels, Depth depth)
        {
            int x0 = (int)Math.Floor(x), y0 = (int)Math.Floor(y);
            double fx = x - x0, fy = y - y0, sum = 0;
            for (int j = 0; j < 2; j++)
            {
                for (int k = 0; k < 2; k++)
                {
                    int sx = x0 + k - box.X, sy = y0 + j - box.Y;
                    double weight = (k == 0 ? 1 - fx : fx) * (j == 0 ? 1 - fy : fy);
                    if (weight > 0 && sx >= 0 && sy >= 0 && sx < box.Width && sy < box.Height)
                    {
                        sum += weight * ImageBuffer.GetSample(source, (sy * box.Width + sx) * channels + c, depth);
                    }
                }
            }
            return sum;
        }

        public void Dispose()
        {
            _file?.Dispose();
            _file = null;
        }
    }
}
