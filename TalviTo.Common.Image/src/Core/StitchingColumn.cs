using System;
using Microsoft.Extensions.Logging;
using Emgu.CV.CvEnum;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using Emgu.CV;

namespace TalviTo.Common.Image.Core
{
    // not using heap, just process a column of tiles at a time and write the result to file
    public class StitchingColumn : IDisposable
    {
        /// <summary>
        /// Buffer layout: three FOV widths across (previous column, current column at x = FOV
        /// width, slack), and the TIFF column height plus one TIFF tile of reserved rows above and
        /// below.
        /// </summary>
        private readonly Size _fovTileSize;
        private readonly ILogger _logger;

        public StitchingColumn(Rectangle tiffColumn, double clearColor, int tiffTileSize, Size fovSize, ILogger logger)
        {
            _tiffTileSize = tiffTileSize;
            _fovTileSize = fovSize;
            _globalTiffColumnCoordinates = tiffColumn;
            _logger = logger;
            // Reserves one TIFF tile of rows above so tiles starting above the column's top still
            // lie inside the buffer.
            var stitchReservedRowsAbove = tiffTileSize; 
            _prevStitchingColumn = new Rectangle();
            // Current column starts one FOV width in, leaving the left strip for the previous
            // column's data.
            _currStitchingColumn = new Rectangle(_fovTileSize.Width, stitchReservedRowsAbove, tiffColumn.Width, tiffColumn.Height);
            _clearColor = clearColor;

            _tmpBuffer = new LargeBuffer(new Size(3 * _fovTileSize.Width, tiffColumn.Height + 2 * stitchReservedRowsAbove), DepthType.Cv16U, 1, _fovTileSize);
            // An empty rectangle is passed, presumably meaning the whole buffer is cleared to the
            // background value.
            _tmpBuffer.Fill(_clearColor, new Rectangle());
        }

        // must be called before PrepareNext
        // tile indices to read while writing to file
        public Rectangle TiffTileIndices(bool lastColumn)
        {
            // Integer division, e.g. with 256-pixel tiles, x = 700 and width 300 give tiles 2
            // through 3.
            var tileX0 = TileIndexFromPx(_globalTiffColumnCoordinates.X);
            var tileX1 = TileIndexFromPx(_globalTiffColumnCoordinates.X + _globalTiffColumnCoordinates.Width - 1);
            var tileY0 = TileIndexFromPx(_globalTiffColumnCoordinates.Y);
            var tileY1 = TileIndexFromPx(_globalTiffColumnCoordinates.Y + _globalTiffColumnCoordinates.Height - 1);

            // when the coordinate leads precisely to the next tile, or on the last column (no next
            // column writes its partial tile), the range takes every tile
            if (lastColumn || (_globalTiffColumnCoordinates.X + _globalTiffColumnCoordinates.Width) % _tiffTileSize == 0)
            {
                return new Rectangle(new Point(tileX0, tileY0), new Size(tileX1 - tileX0+1, tileY1 - tileY0+1));
            }

            // The partly covered last tile column is written with the next column; every tile row is written now.
            return new Rectangle(new Point(tileX0, tileY0), new Size(tileX1 - tileX0, tileY1 - tileY0+1));
        }

        public int Width
        {
            get => _currStitchingColumn.Width;
        }

        public int Height
        {
            get => _currStitchingColumn.Height;
        }

        // must be called after current stitching column has been written to file
        // resets temp buffer columns
        public void PrepareNext(int nextColumnWidth)
        {
            // The previous rectangle is empty only before the first PrepareNext call.
            bool firstColumn = _prevStitchingColumn.IsEmpty;
            _prevStitchingColumn = _currStitchingColumn;
            // Moves the previous region one column width left, so it is in front of the current
            // column in the buffer.
            _prevStitchingColumn.X = _currStitchingColumn.X - _currStitchingColumn.Width; 
            
            // copy columns to align metadata in _tmpBuffer for current after first column
            if (!firstColumn)
            {
                // Copies in FOV-height bands; the last band is cut short to the remaining height.
                for (int row = 0; row < _currStitchingColumn.Height; row += _fovTileSize.Height)
                {
                    var nextRowDelta = Math.Min(_currStitchingColumn.Height - row, _fovTileSize.Height);
                    var nextSource = new Rectangle(_currStitchingColumn.X, _currStitchingColumn.Y + row, _currStitchingColumn.Width, nextRowDelta);
                    var nextDest = new Rectangle(_prevStitchingColumn.X, _prevStitchingColumn.Y + row, _prevStitchingColumn.Width, nextRowDelta);
                    using var subRoi = _tmpBuffer.SubRegion(nextSource);
                    _tmpBuffer.CopyToSubRegion(subRoi, nextDest);
                }

                // reset/clear the area so next tiles don't fail if partial
                _tmpBuffer.Fill(_clearColor, _currStitchingColumn);
            }

            _currStitchingColumn.Width = nextColumnWidth;
            // The first call keeps the start X; later calls move on by the width just written.
            _globalTiffColumnCoordinates.X += firstColumn ? 0 : _globalTiffColumnCoordinates.Width;
            _globalTiffColumnCoordinates.Width = nextColumnWidth;
        }

        public void CopyToCurrentColumnSubRegion(Emgu.CV.Mat srcBuffer, Rectangle currentColumnRoi)
        {
            // Converts column-relative coordinates into buffer coordinates by adding the current
            // column's offset.
            var shiftedPoint = new Point(currentColumnRoi.X + _currStitchingColumn.X, currentColumnRoi.Y + _currStitchingColumn.Y);
            var roi = new Rectangle(shiftedPoint, currentColumnRoi.Size);
            _tmpBuffer.CopyToSubRegion(srcBuffer, roi);
        }

        public int TileSizeInBytes()
        {
            // Bytes in one square TIFF tile: e.g. 256 × 256 × 1 channel × 2 bytes for 16-bit gives
            // 131072.
            return _tiffTileSize * _tiffTileSize * _tmpBuffer.NumberOfChannels * _tmpBuffer.ElementSize;
        }

        // caller must ensure that tileBuffer is big enough 
        public void CopyTiffTileToBuffer(int x, int y, byte[] tileBuffer)
        {
            using var tiffTileMat = GetTiffTile(x, y);
            tiffTileMat.CopyTo(tileBuffer);
        }

        // x and y are tile indices
        private Mat GetTiffTile(int x, int y)
        {
            // Tile indices are converted to global pixel coordinates in the TIFF.
            var sourceRect = new Rectangle(x * _tiffTileSize, y * _tiffTileSize,
                _tiffTileSize, _tiffTileSize);

            // roi of the temp buffer aligned with FOVStitching offsets
            var tmpBufferRoi = GlobalTempBufferRoi();

            // check that the requested data is within the temp buffer
            // clip the tile source rect if not
            if (!tmpBufferRoi.Contains(sourceRect))
            {
                // Clamps the tile rectangle to the buffer's global extent.
                if (sourceRect.X < tmpBufferRoi.X)
                {
                    sourceRect.X = tmpBufferRoi.X;
                }

                if (sourceRect.Y < tmpBufferRoi.Y)
                {
                    sourceRect.Y = tmpBufferRoi.Y;
                }

                if (sourceRect.X + sourceRect.Width > tmpBufferRoi.X + tmpBufferRoi.Width)
                {
                    sourceRect.Width = tmpBufferRoi.X + tmpBufferRoi.Width - sourceRect.X;
                }


                if (sourceRect.Y + sourceRect.Height > tmpBufferRoi.Y + tmpBufferRoi.Height)
                {
                    sourceRect.Height = tmpBufferRoi.Y + tmpBufferRoi.Height - sourceRect.Y;
                }
            }


            // Offset of the tile within the buffer.
            var tileX = sourceRect.X - tmpBufferRoi.X;
            var tileY = sourceRect.Y - tmpBufferRoi.Y;

            // all source to tile region coordinates must align (tile could include edge parts of FOV)
            return _tmpBuffer.SubRegion(new Rectangle(new Point(tileX, tileY), new Size(_tiffTileSize, _tiffTileSize)));
        }

        private int TileIndexFromPx(int x)
        {
            return x / _tiffTileSize;
        }

        private Rectangle GlobalTempBufferRoi()
        {
            var x = _prevStitchingColumn.X;
            var y = _prevStitchingColumn.Y;
            // Buffer origin in global TIFF coordinates: the column start, less the previous column
            // width, less its offset in the buffer.
            var globalX = _globalTiffColumnCoordinates.X - _prevStitchingColumn.Width - x;
            var globalY = _globalTiffColumnCoordinates.Y - y;

            return new Rectangle(globalX, globalY, _tmpBuffer.Size.Width, _tmpBuffer.Size.Height);
        }

        public void Dispose()
        {
            // Dispose of unmanaged resources.
            Dispose(true);
            // Suppress finalization.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            if (disposing)
            {
                // Set before disposal so a failing Dispose is not retried; errors are logged, not
                // rethrown.
                _disposed = true;
                // Free any other managed objects here.
                try
                {
                    _tmpBuffer?.Dispose();
                }
                catch (Exception Ex)
                {
                    _logger.LogError("Error in StitchingColumn dispose: {Exception}", Ex.ToString());
                }
                finally
                {
                    _tmpBuffer = null;
                }
            }
        }

        private readonly int _tiffTileSize;
        private bool _disposed = false;
        
        private readonly double _clearColor;

        // always contains two columns, to be able to write tiles which overlap by part of its columns
        private LargeBuffer _tmpBuffer;

        // aligns the FOV corner with TIFF coordinate space
        private Rectangle _globalTiffColumnCoordinates;
        private Rectangle _prevStitchingColumn;
        private Rectangle _currStitchingColumn;
    }

}
