/*
 * Opens an image file through the native rennedex.AlignedFileHandle together with an alignment
 * grid, an affine matrix and a hierarchical grid transformation, and hands out regions of it at a
 * chosen pyramid level as OpenCV Mat objects. Construction runs under a static lock, while reads
 * go straight to the native handle. GetSubImage copies each native buffer into a Mat it owns
 * through _CreateMat and the depth helpers, so the buffer can be freed at once. Dispose releases
 * the native handle and sets the field to null, after which IsValid is false and GetSubImage
 * yields null.
 */
using System;
using System.Drawing;

using Emgu.CV;

namespace TalviTo.Common.Image.Alignment
{
    public class AlignedFileHandle : IDisposable
    {
        private bool _disposed = false;
        /// <summary>
        /// Shared by all instances, so only one native handle is under construction at a time in
        /// the process.
        /// </summary>
        private static readonly object FileOpeningLocker = new object();

        private rennedex.AlignedFileHandle _fileHandle;
        
        public AlignedFileHandle(string filename,
            TalviTo.Common.Image.Alignment.AlignmentGrid? alignment_grid,
            System.Drawing.Drawing2D.Matrix affineTransform,
            TalviTo.Common.Image.Alignment.HierarchicalGridTransformation? hierarchicalGridTransformation,
            int alignmentLevel)
        {
            // Only the grid is checked here. Passing it below converts it through AlignmentGrid's
            // implicit operator into a new native Grid copy.
            if (alignment_grid == null)
            {
                throw new ArgumentException(String.Format("NULL or invalid alignment grid in AlignedFileHandle"));
            }
            lock (FileOpeningLocker)
            {
                _fileHandle = new rennedex.AlignedFileHandle(filename, 
                    alignment_grid,
                    affineTransform,
                    hierarchicalGridTransformation,
                    alignmentLevel);
            }
        }


        public int GetNumLevels()
        {
            return _fileHandle.numLevels();
        }

        public SizeF GetSpacings(int level)
        {
            return _fileHandle.spacings(level);
        }

        public bool IsValid()
        {
            return _fileHandle != null && _fileHandle.IsValid();
        }

        public Mat? GetSubImage(Rectangle region_px, int level)
        {
            // Any failure ends in the catch below and yields null rather than an exception. This
            // covers the invalid-handle exception thrown here, an unknown depth and a native read
            // error.
            try
            {
                if (IsValid())
                {
                    using (var image_buffer = _fileHandle.subImage(region_px, level))
                    {

                        return _CreateMat(image_buffer);
                    }
                }
                else
                {
                    throw new ArgumentException("FileHandle is no longer valid");
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        private Mat _CreateMat(rennedex.ImageBuffer image_buffer)
        {
            if (image_buffer.empty())
            {
                return null;
            }
            var size = image_buffer.extents();
            var depth = _GetCvDepth(image_buffer.depth());
            var bytes = _GetCvBytes(image_buffer.depth());

            // Bytes per row for tightly packed pixels. For example, a 1000 px wide, 3-channel, 16u
            // buffer gives 1000 × 3 × 2 = 6000.
            var rowSize = (int)(size.Width * image_buffer.numChannels() * bytes);

            // The Mat wraps the native memory without copying. Clone makes a deep copy, so the
            // result outlives image_buffer, which the caller's using block disposes.
            return new Mat(size,
                depth,
                (int)image_buffer.numChannels(),
                image_buffer.data(),
                rowSize).Clone();
        }

        private Emgu.CV.CvEnum.DepthType _GetCvDepth(rennedex.Depth rennedexDepth)
        {
            switch (rennedexDepth)
            {
                case rennedex.Depth.Depth_8u:
                    return Emgu.CV.CvEnum.DepthType.Cv8U;
                case rennedex.Depth.Depth_16u:
                    return Emgu.CV.CvEnum.DepthType.Cv16U;
                case rennedex.Depth.Depth_32f:
                    return Emgu.CV.CvEnum.DepthType.Cv32F;
                default:
                    throw new ArgumentException("Unknown depth type.");
            }
        }

        private int _GetCvBytes(rennedex.Depth rennedexDepth)
        {
            switch (rennedexDepth)
            {
                case rennedex.Depth.Depth_8u:
                    return 1;
                case rennedex.Depth.Depth_16u:
                    return 2;
                case rennedex.Depth.Depth_32f:
                    return 4;
                default:
                    throw new ArgumentException("Unknown depth type.");
            }
        }

        // IDisposable
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    // Set before the native call, so a second Dispose does nothing even if this
                    // one throws. Native errors are swallowed, and the field is set to null either
                    // way.
                    _disposed = true;
                    try
                    {
                        if (_fileHandle != null)
                        {
                            _fileHandle.Dispose();
                        }
                    }
                    catch { }
                    finally
                    {
                        _fileHandle = null;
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
