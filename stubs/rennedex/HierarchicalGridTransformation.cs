// Stand-in for the native rennedex library (not in the repository), written from part 008's calls.
// A multi-level grid deformation: level 0 is a displacement field of extents() nodes, spacings()
// apart from offset(); each further level halves the spacing (nodes (n-1)*2+1 per axis) and adds
// its displacements to those of the levels above it. Bytes, in a format of this stand-in's own
// (little-endian): int32 numLevels, int32 cols, int32 rows, float spacingX, spacingY, offsetX,
// offsetY, then for each level its (dx, dy) float pairs row by row.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

namespace rennedex
{
    public class HierarchicalGridTransformation : IDisposable
    {
        internal List<DisplacementField> Levels { get; } = new List<DisplacementField>();
        private Size _extents;
        private SizeF _spacings;
        private PointF _offset;

        public HierarchicalGridTransformation()
        {
        }

        public HierarchicalGridTransformation(HierarchicalGridTransformation other)
        {
            _extents = other._extents;
            _spacings = other._spacings;
            _offset = other._offset;
            Levels.AddRange(other.Levels.Select(level => new DisplacementField(level)));
        }

        public HierarchicalGridTransformation(byte[] bytes)
        {
            using (var reader = new BinaryReader(new MemoryStream(bytes)))
            {
                int numLevels = reader.ReadInt32();
                _extents = new Size(reader.ReadInt32(), reader.ReadInt32());
                _spacings = new SizeF(reader.ReadSingle(), reader.ReadSingle());
                _offset = new PointF(reader.ReadSingle(), reader.ReadSingle());
                for (int level = 0; level < numLevels; level++)
                {
                    var field = new DisplacementField(
                        new Size(((_extents.Width - 1) << level) + 1, ((_extents.Height - 1) << level) + 1),
                        new SizeF(_spacings.Width / (1 << level), _spacings.Height / (1 << level)), _offset);
                    for (int i = 0; i < field.Values.Length; i++)
                    {
                        field.Values[i] = reader.ReadSingle();
                    }
                    Levels.Add(field);
                }
            }
        }

        public int numLevels()
        {
            return Levels.Count;
        }

        public Size extents()
        {
            return _extents;
        }

        public SizeF spacings()
        {
            return _spacings;
        }

        public PointF offset()
        {
            return _offset;
        }

        public byte[] bytes()
        {
            var stream = new MemoryStream();
            using (var writer = new BinaryWriter(stream))
            {
                writer.Write(Levels.Count);
                writer.Write(_extents.Width);
                writer.Write(_extents.Height);
                writer.Write(_spacings.Width);
                writer.Write(_spacings.Height);
                writer.Write(_offset.X);
                writer.Write(_offset.Y);
                foreach (var value in Levels.SelectMany(level => level.Values))
                {
                    writer.Write(value);
                }
            }
            return stream.ToArray();
        }

        public void Dispose()
        {
        }
    }
}
