// Stand-in for the native rennedex library (not in the repository), written from part 008's calls.
// A Grid is a displacement field in level-0 pixels of the aligned frame, kept in a text format of
// this stand-in's own (the native format is not known): whitespace-separated numbers, '#' starts a
// comment line: "cols rows spacingX spacingY offsetX offsetY", then cols*rows pairs "dx dy", row by
// row. Node (i, j) lies at (offsetX + i*spacingX, offsetY + j*spacingY); between nodes the
// displacement is bilinear, beyond the outer nodes it is the edge value.
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;

namespace rennedex
{
    public class Grid : IDisposable
    {
        internal DisplacementField Field { get; }

        public Grid(Grid other)
        {
            Field = new DisplacementField(other.Field);
        }

        public Grid(string filename)
        {
            var numbers = File.ReadAllLines(filename)
                .Where(line => !line.TrimStart().StartsWith("#"))
                .SelectMany(line => line.Split(new[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries))
                .Select(token => float.Parse(token, CultureInfo.InvariantCulture))
                .ToArray();
            Field = new DisplacementField(new Size((int)numbers[0], (int)numbers[1]),
                new SizeF(numbers[2], numbers[3]), new PointF(numbers[4], numbers[5]));
            Array.Copy(numbers, 6, Field.Values, 0, Field.Values.Length);
        }

        public void Dispose()
        {
        }
    }

    // Nodes on a regular lattice, each with a displacement (dx, dy) stored as Values[2n], Values[2n+1].
    internal class DisplacementField
    {
        public Size Extents { get; }
        public SizeF Spacing { get; }
        public PointF Offset { get; }
        public float[] Values { get; }

        public DisplacementField(Size extents, SizeF spacing, PointF offset)
        {
            Extents = extents;
            Spacing = spacing;
            Offset = offset;
            Values = new float[2 * extents.Width * extents.Height];
        }

        public DisplacementField(DisplacementField other)
            : this(other.Extents, other.Spacing, other.Offset)
        {
            Array.Copy(other.Values, Values, Values.Length);
        }

        public PointF Sample(double x, double y)
        {
            double gx = Math.Max(0, Math.Min(Extents.Width - 1, (x - Offset.X) / Spacing.Width));
            double gy = Math.Max(0, Math.Min(Extents.Height - 1, (y - Offset.Y) / Spacing.Height));
            int x0 = Math.Min((int)gx, Math.Max(0, Extents.Width - 2));
            int y0 = Math.Min((int)gy, Math.Max(0, Extents.Height - 2));
            int x1 = Math.Min(x0 + 1, Extents.Width - 1);
            int y1 = Math.Min(y0 + 1, Extents.Height - 1);
            double fx = gx - x0, fy = gy - y0;
            var d = new float[2];
            for (int k = 0; k < 2; k++)
            {
                d[k] = (float)((1 - fy) * ((1 - fx) * Values[2 * (y0 * Extents.Width + x0) + k] + fx * Values[2 * (y0 * Extents.Width + x1) + k])
                    + fy * ((1 - fx) * Values[2 * (y1 * Extents.Width + x0) + k] + fx * Values[2 * (y1 * Extents.Width + x1) + k]));
            }
            return new PointF(d[0], d[1]);
        }
    }
}
