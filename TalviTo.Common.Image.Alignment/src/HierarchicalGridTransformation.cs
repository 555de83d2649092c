/*
 * Wraps a native rennedex.HierarchicalGridTransformation, which is built empty, copied from
 * another wrapper or built from a byte array. It exposes the object's level count, extents,
 * spacings, offset and byte form. Implicit conversion to the native type hands out a copy, while
 * Create adopts an existing native object without copying. Dispose frees whichever native object
 * the wrapper currently holds.
 */
using System;
using System.Drawing;
using TalviTo.Common.Image;

namespace TalviTo.Common.Image.Alignment
{
    public class HierarchicalGridTransformation : IDisposable
    {
        private bool _disposed = false;

        private rennedex.HierarchicalGridTransformation _gridTransformation;
        public HierarchicalGridTransformation()
        {
            _gridTransformation = new rennedex.HierarchicalGridTransformation();
        }

        public HierarchicalGridTransformation(HierarchicalGridTransformation hierarchicalGridTransformation)
        {
           _gridTransformation = new rennedex.HierarchicalGridTransformation(hierarchicalGridTransformation._gridTransformation);
        }

        public HierarchicalGridTransformation(byte[] hierarchical_grid_transform_bytes)
        {
            _gridTransformation = new rennedex.HierarchicalGridTransformation(hierarchical_grid_transform_bytes);
        }

        public int GetNumLevels()
        {
            return _gridTransformation.numLevels();
        }

        public Size GetExtents()
        {
            return _gridTransformation.extents();
        }

        public SizeF GetSpacings()
        {
            return _gridTransformation.spacings();
        }

        public PointF GetOffset()
        {
            return _gridTransformation.offset();
        }

        public Array GetBytes()
        {
            return _gridTransformation.bytes();
        }

        /// <summary>
        /// Each conversion builds a new native copy owned by the receiver, so this wrapper's own
        /// object stays usable after that copy is disposed.
        /// </summary>
        public static implicit operator rennedex.HierarchicalGridTransformation(HierarchicalGridTransformation hier_grid_transform)
        {
            return new rennedex.HierarchicalGridTransformation(hier_grid_transform._gridTransformation);
        }

        /// <summary>
        /// The returned wrapper takes ownership of gridTransformation: disposing the wrapper
        /// disposes that object, so the caller should not dispose it separately.
        /// </summary>
        public static HierarchicalGridTransformation Create(rennedex.HierarchicalGridTransformation gridTransformation)
        {
            return new HierarchicalGridTransformation
            {
                _gridTransformation = gridTransformation
            };
        }

        // IDisposable
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    // A second call finds the field already null and skips the native Dispose.
                    // Errors thrown by that Dispose are ignored.
                    try
                    {
                        if (_gridTransformation != null)
                        {
                            _gridTransformation.Dispose();
                        }
                    }
                    catch { }
                    finally
                    {
                        _gridTransformation = null;
                    }
                }
            }
        }


        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
