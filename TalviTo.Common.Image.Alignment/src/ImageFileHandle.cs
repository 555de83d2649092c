/*
 * Opens an image file through the native rennedex.ImageFileHandle, optionally with a synthesized
 * pyramid, and serves whole levels or regions of them as OpenCV Mat copies via
 * RennedexCvConversions.ToCvMat. The constructor settles once on a tile size, which GetTileSize
 * later returns. Dispose frees the native handle and sets the field to null, so repeat calls do
 * nothing.
 */
using System;
using System.Drawing;
using Emgu.CV;

namespace TalviTo.Common.Image.Alignment
{
    public class ImageFileHandle : IDisposable
    {
        private rennedex.ImageFileHandle _fileHandle;
        private Size _tileSize;
        public ImageFileHandle(string filename, bool synthesizePyramid)
        {
            _fileHandle = new rennedex.ImageFileHandle(filename, synthesizePyramid);
            // A zero native pointer means the file could not be opened.
            if (_fileHandle.m_ImageFileHandle == IntPtr.Zero)
            {
                throw new InvalidOperationException("Invalid Scan AlignedFileHandle: File " + filename +
                                                    " is unreadable or corrupted.");
            }
            // determine minimum tile size
            var fullSize = _fileHandle.extents(0);
            var originalDefaultSize = new Size(256, 256);
            var tileSize = _fileHandle.tileSize(originalDefaultSize);
            // Every branch ends by storing tileSize. A reply equal to 256×256, or to the full
            // level-0 size, is kept as it is. Any other reply leads to smaller requests.
            if (tileSize != originalDefaultSize)
            {
                if (tileSize != fullSize)
                {
                    var iter = new Size(originalDefaultSize.Width / 2, originalDefaultSize.Height / 2);
                    // Requests shrink through 128, 64 and so on down to 2 (at most 7 of them)
                    // while the tile exceeds 262,144 pixels. For example, a 1024×1024 reply
                    // (1,048,576) leads to a 128×128 request, and a 512×512 reply (262,144) ends
                    // the loop.
                    while (iter.Width > 1 && iter.Height > 1 && tileSize.Width * tileSize.Height > 256 * 1024)
                    {
                        tileSize = _fileHandle.tileSize(iter);
                        iter.Width /= 2;
                        iter.Height /= 2;
                    }
                    _tileSize = tileSize;
                }
                else
                {
                    _tileSize = tileSize;
                }
            }
            else
            {
                _tileSize = tileSize;
            }
        }

        public int GetNumLevels()
        {
            return _fileHandle.numLevels();
        }

        public System.Drawing.Size GetExtents(int level)
        {
            return _fileHandle.extents(level);
        }

        public System.Drawing.Size GetTileSize()
        {
            return _tileSize;
        }

        public System.Drawing.SizeF GetSpacings(int level)
        {
            return _fileHandle.spacings(level);
        }
        /// <summary>
        /// Returns null for an empty buffer or a zero data pointer. Native and depth errors
        /// propagate to the caller here.
        /// </summary>
        public Mat? GetSubImage(System.Drawing.Rectangle region_px, int level)
        {
            using (var image_buffer = _fileHandle.subImage(region_px, level))
            {
                return RennedexCvConversions.ToCvMat(image_buffer);
            }
        }

        public Mat GetImage(int level)
        {
            var origin = new System.Drawing.Point(0, 0);
            var extents = GetExtents(level);
            System.Drawing.Rectangle region_px = new System.Drawing.Rectangle(origin, extents);
            return GetSubImage(region_px, level);
        }

        // IDisposable
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_fileHandle != null)
                {
                    _fileHandle.Dispose();
                    _fileHandle = null;
                }
            }
        }


        public void Dispose()
        {
            Dispose(true);
        }
    }
}
