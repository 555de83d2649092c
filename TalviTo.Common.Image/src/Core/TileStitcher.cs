/*
 * Builds one vertical strip of a stitched channel image per call. For a grid column, each row's
 * field of view and the parts of its left and right neighbours that overlap the strip are cropped
 * into strip coordinates and written into a StitchingColumn. Cell size comes from the first FOV's
 * TIFF header times the scale. Strip width is the grid's overall width less one cell, split over
 * the remaining columns. Regions starting inside an 8%-of-cell band at a tile's left or top edge
 * are cross-faded with the neighbour there; the rest is copied. Dispose also disposes the column
 * given to the latest Stitch call.
 */
using BitMiracle.LibTiff.Classic;
using Emgu.CV;
using Emgu.CV.CvEnum;
using Emgu.CV.Structure;
using Microsoft.Extensions.Logging;
using TalviTo.Common.Image.Processing;
using TalviTo.Common.Image.Data.Enums;
using System;
using System.Diagnostics;
using System.Drawing;
using TalviTo.Common.Image.Core.Processing;

namespace TalviTo.Common.Image.Core
{
    public class TileStitcher : IDisposable
    {
        /// <summary>
        /// FOV size in pixels after scaling. Every crop, bound check and blend index uses these
        /// rather than the loaded images' own sizes.
        /// </summary>
        private readonly int _cellWidth;
        private readonly int _cellHeight;
        /// <summary>
        /// Key passed to the ScanTile indexer to choose which image path each tile supplies.
        /// </summary>
        private readonly string _channel;
        private readonly double _scale = 1;
        private Stopwatch _stopWatch = new Stopwatch();
        private Stopwatch _ioStopWatch = new Stopwatch();
        private Stopwatch _blendingStopWatch = new Stopwatch();
        private Stopwatch _histogramStopWatch = new Stopwatch();
        private readonly IScanFile _scanConfig;
        private readonly Settings _imgSettings;
        private readonly bool _isBrightFieldChannel;
        /// <summary>
        /// Output strip for the Stitch call in progress. Each call replaces it and Dispose disposes
        /// it, so the stitcher ends up owning the last column it was handed.
        /// </summary>
        private StitchingColumn _channelImage;
        /// <summary>
        /// Shared image cache indexed by file path; both _getImage and _getMat read from it.
        /// </summary>
        private readonly FovImagePreloader _fovImageSource;
        private readonly StitchGrid _grid;
        private readonly ILogger _logger;
        private bool _disposed;

        public TileStitcher(IScanFile ScanConfig, string Ch, Settings ImageSettings, StitchGrid grid, 
            FovImagePreloader fovImageSource, BrightField brightField, ILogger logger,double Scale = 1)
        {
            // make sure SelectedChannel is reset appropriately for each channel
            _isBrightFieldChannel = CheckBrightfield(Ch, brightField);
            _imgSettings = ImageSettings;
            _scale = Scale;

            _scanConfig = ScanConfig;
            _grid = grid;
            _fovImageSource = fovImageSource;            
            _channel = Ch;
            _logger = logger;
            // _scanConfig and _scale must already be assigned here, because this reads the first
            // FOV path from the scan and scales its TIFF size. For example, a 5472-pixel-wide TIFF
            // with Scale 0.25 gives a 1368-pixel cell. It throws if no FOV exists or the file
            // cannot be opened.
            var size = ReadCellMetaData();
            _cellWidth = size.cellWidth;
            _cellHeight = size.cellHeight;
        }
        /// <summary>
        /// Stitches an individual column of a scan 
        /// </summary>
        /// <param name="currentCol"> the column in the scan to be stitch</param>
        /// <param name="meanBG">Mean Background Value for the channel</param>
        /// <param name="stitchingColumn">Container for the stitched scan.</param>
        public void Stitch(int currentCol, double meanBG, StitchingColumn stitchingColumn)
        {
            int xOffset = 0;
            int blockWidth = 0;

            // Determine the size of the Strip
            UpdateStitchingBuffer(currentCol, ref xOffset, ref blockWidth,  meanBG);
            // Must be set before any CopyFovRect call, because CreateDestinationRectangle clamps
            // against this column's width and height.
            _channelImage = stitchingColumn;
            // Cycle through the fovs in this strip

            for (int currentRow = 0; currentRow < _grid.Rows; currentRow++)
            {
                // Grid cells may be null; those rows leave the strip unwritten.
                StitchGridItem item = _grid[currentCol, currentRow];
                if (item != null)
                {

                    // A FOV is loaded again for every strip it touches. If the Mat is null, the
                    // row is skipped, including its neighbours' contributions.
                    using (Mat fovMat = _getMat(item.Tile, _channel, _imgSettings))
                    {
                        if (fovMat != null)
                        {
                            // Copy adjacent FoV on the left
                            GetSubFov(currentCol - 1, currentRow, xOffset, blockWidth);

                            // The left neighbour's share is written first, then this tile, then
                            // the right neighbour's share. Only this call passes isCenter true, so
                            // the debug label is drawn once per FOV.
                            CopyFovRect(item, xOffset, blockWidth, fovMat, true);

                            // try to copy the right adjacent strip on the iteration where we are on the center strip.

                            GetSubFov(currentCol + 1, currentRow, xOffset, blockWidth);


                        }
                    }
                }

            }
        }

        /// <summary>
        /// Returns a per-channel background level from the scan's background tile. WhiteLight, Bf
        /// and DAPI get the rounded mean, or 65535 when there is no tile, no image, or the mean is
        /// under that channel's threshold. Every other channel gets 0. Channels are matched against
        /// enum names as strings.
        /// </summary>
        public int MeanBackground(string channel)
        {
            ScanTile tileInfo;
            tileInfo = _scanConfig.BackgroundTile;

            ScanImage bgImage;
            if (tileInfo != null)
            {
                bgImage = new ScanImage(
                        tileInfo,
                        channel,
                        _imgSettings
                        );

                if (bgImage != null && bgImage.Image != null)
                {
                    if (channel == TalviTo.Common.Image.Data.Enums.Channel.WhiteLight.ToString() ||
                        channel == TalviTo.Common.Image.Data.Enums.Channel.Bf.ToString() ||
                        channel == TalviTo.Common.Image.Data.Enums.Channel.DAPI.ToString())
                    {
                        // Example: a WhiteLight mean of 4200 is below 5000, so 65535 is returned,
                        // while 6200 is returned unchanged. Bf uses 4000 and DAPI 10000 as the
                        // cut-off.
                        int meanValue = (int)Math.Round(CvInvoke.Mean(bgImage.Image, mask: null).V0);
                        if (channel == TalviTo.Common.Image.Data.Enums.Channel.WhiteLight.ToString())
                            if (meanValue < 5000)
                                return 65535;
                            else return meanValue;
                        else if (channel == TalviTo.Common.Image.Data.Enums.Channel.Bf.ToString())
                            if (meanValue < 4000)
                                return 65535;
                            else return meanValue;
                        else if (channel == TalviTo.Common.Image.Data.Enums.Channel.DAPI.ToString())
                            if (meanValue < 10000)
                                return 65535;
                            else return meanValue;
                        else return meanValue;
                    }
                    else return 0;
                }
                else if (channel == TalviTo.Common.Image.Data.Enums.Channel.WhiteLight.ToString()) { return 65535; }
                else if(channel == TalviTo.Common.Image.Data.Enums.Channel.Bf.ToString()) { return 65535; }
                else if (channel == TalviTo.Common.Image.Data.Enums.Channel.DAPI.ToString()) { return 65535; }
                else return 0;
            }
            else if (channel == TalviTo.Common.Image.Data.Enums.Channel.WhiteLight.ToString()) { return 65535; }
            else if (channel == TalviTo.Common.Image.Data.Enums.Channel.Bf.ToString()) { return 65535; }
            else if (channel == TalviTo.Common.Image.Data.Enums.Channel.DAPI.ToString()) { return 65535; }
            else return 0;

        }

        /// <summary>
        /// Uses the same strip-width formula as UpdateStitchingBuffer, so these sizes match the
        /// offsets Stitch uses. Example: OverallWidth 10001, cell 2000 and 5 columns give
        /// ceil(8001/4) = 2001 for columns 0 to 3. The last column starts at 8004 and gets the
        /// remainder, 1997.
        /// </summary>
        public Size StitchedSize(int fovCol)
        {
            int cellsInAStrip = (int)Math.Ceiling((double)(_grid.OverallWidth - _cellWidth) / (_grid.Cols - 1));
            int xOffset = fovCol * cellsInAStrip;
            if (fovCol == _grid.Cols - 1)
                cellsInAStrip = _grid.OverallWidth - xOffset;

            return (new Size(cellsInAStrip,
                    _grid.OverallHeight
                    ));
        }

        /// <summary>
        /// True only for the Bf, WhiteLight and DAPI channel names.
        /// </summary>
        bool CheckBrightfield(string SelectedChannel, BrightField brightField)
        {
            if (SelectedChannel == Channel.Bf.ToString() || SelectedChannel == Channel.WhiteLight.ToString() || SelectedChannel == Channel.DAPI.ToString())
                return true;
            return false;
        }

        (int cellWidth, int cellHeight) ReadCellMetaData()
        {
            // Get the first, non-background fov if we can find it
            string firstFovFilename = _scanConfig.FirstFovFilename();
            // The null check must come before Tiff.Open, so the missing-FOV case reports its own
            // message instead of an open failure.
            if (firstFovFilename == null)
            {
                throw new Exception(string.Format("Failed to open TIFF: No usable Fovs"));
            }
            // Make a Tiff for the first non-background fov
            using (Tiff fovFile = Tiff.Open(firstFovFilename, "r"))
            {
                if (fovFile == null)
                {
                    throw new Exception(string.Format("Failed to open TIFF: {0}", firstFovFilename));
                }

                // Only the TIFF header tags are read; no pixel data is loaded to size the cells.
                int pxWidth = fovFile.GetField(TiffTag.IMAGEWIDTH)[0].ToInt();
                int pxHeight = fovFile.GetField(TiffTag.IMAGELENGTH)[0].ToInt();
                var cellWidth = (int)(pxWidth * _scale);
                var cellHeight = (int)(pxHeight * _scale);

                return (cellWidth, cellHeight);
            }
        }


        /// <summary>
        /// Gives the strip's left edge and width in stitched coordinates for a grid column. The
        /// last column takes whatever width remains, which absorbs the rounding from Math.Ceiling.
        /// meanBG does not enter the calculation.
        /// </summary>
        void UpdateStitchingBuffer(int currentCol, ref int xOffset, ref int overlappedWidth, double meanBG)
        {
            overlappedWidth = (int)Math.Ceiling((double)(_grid.OverallWidth - _cellWidth) / (_grid.Cols - 1));
            xOffset = (currentCol * overlappedWidth);

            if (currentCol == (_grid.Cols - 1))
                overlappedWidth = _grid.OverallWidth - xOffset;
        }

        /// <summary>
        /// True when the tile's rounded horizontal span [X, X + cell width) overlaps the strip
        /// [xOffset, xOffset + blockWidth). Example: with a strip at 2001 that is 2001 wide and
        /// 2000-pixel cells, a tile at 1900 is kept. A tile at 1 ends exactly at 2001, so it is
        /// rejected.
        /// </summary>
        bool IsWithinBounds(StitchGridItem item, int xOffset, int blockWidth)
        {
            if ((item == null) ||
                (int)Math.Round(item.DestRect.X) >= (xOffset + blockWidth) || (int)Math.Round(item.DestRect.X + _cellWidth) <= xOffset)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Moves any part of the tile that lies before the stitched origin off the source side.
        /// Example: dest.X = -3 becomes 0 and src.X grows by 3, so those three columns are skipped.
        /// </summary>
        void CheckNegativeCoords(ref Point src, ref Point dest)
        {
            if (dest.X < 0)   // 0 <= DstRect.Left <= _overallWidth
            {
                src.X -= dest.X;
                dest.X = 0;
                _logger.LogInformation(string.Format("Negative X coordinate found."));
            }
            if (dest.Y < 0)
            {
                src.Y -= dest.Y;    // 0 <= DstY < (_overallHeight)
                dest.Y = 0;
                _logger.LogInformation(string.Format("Negative Y coordinate found."));
            }
        }

        /// <summary>
        /// Turns a global destination X into a strip-local one and picks how many columns to copy.
        /// Example: strip at 2001, tile at 1900, 2000-pixel cell gives src.X 101, dest.X 0 and
        /// width min(2001, 1899) = 1899. A tile starting at 3000 gives dest.X 999 and width 2001 -
        /// 999 = 1002.
        /// </summary>
        void GetImageXCoordinate(int xOffset, int blockWidth, ref Point src, ref Point dest, out int width)
        {
            if (dest.X <= xOffset)
            {
                src.X += xOffset - dest.X;    // 0  <= SrcRect.Left <= _cellWidth
                dest.X = 0;                                 // DstRect.Left = 0
                width = Math.Min(blockWidth, _cellWidth - src.X);
            }
            else
            {
                src.X = 0;
                dest.X = dest.X - xOffset;
                width = blockWidth - dest.X;
            }
        }

        /// <summary>
        /// Clamps the copy so it fits both the source cell and the column buffer, and returns
        /// matching source and destination rectangles. Example: column 2001×8000, dest (1000,
        /// 7000), width 1001, cell height 1368 and src.Y 0 give a width of 1001 and a height of
        /// min(1368, 1000) = 1000.
        /// </summary>
        void CreateDestinationRectangle(Point src, Point dest, ref int width, out int height, out Rectangle srcRect, out Rectangle destRect)
        {
            int SuitableWidth = Math.Min(_channelImage.Width, width + dest.X);
            width = Math.Min(_cellWidth, SuitableWidth - dest.X);
            var suitableHeight = Math.Min(_channelImage.Height, _cellHeight + dest.Y);
            height = Math.Min(_cellHeight - src.Y, suitableHeight - dest.Y);

            // The source location and dimensions filled by the current FoV
            srcRect = new Rectangle(src.X, src.Y, width, height);
            // Destination location and dimensions within the Stitched region 
            destRect = new Rectangle(dest.X, dest.Y, width, height);
        }

        
        /// <summary>
        /// Returns the left neighbour's image only when the copied region starts inside the blend
        /// band. leftItem is still set whenever a neighbour exists, and CopyFovRect uses that to
        /// take the blending path.
        /// </summary>
        Image<Gray, ushort> IsBlendingInX(StitchGridItem item, int startX, int overlapWidth, out StitchGridItem leftItem)
        {

            // Blend with the strip to the left
            leftItem = null;
            Image<Gray, ushort> leftImage = null;
            if (item.Col > 0)
            {
                leftItem = _grid[item.Col - 1, item.Row];
                if (leftItem != null)
                {
                    if (startX < overlapWidth)
                    {
                        leftImage = _getImage(leftItem.Tile, _channel, _imgSettings);
                    }
                }
            }

            return leftImage;
        }

        /// <summary>
        /// Same as the left case but for the tile one row up, comparing the source Y start against
        /// the band width.
        /// </summary>
        Image<Gray, ushort> IsBlendingInY(StitchGridItem item, int startY, int overlapWidth, out StitchGridItem topItem)
        {
            // Blend with the strip above
            topItem = null;
            Image<Gray, ushort> topImage = null;
            if (item.Row > 0)
            {
                topItem = _grid[item.Col, item.Row - 1];
                if (topItem != null)
                {
                    if (startY < overlapWidth)
                    {
                        topImage = _getImage(topItem.Tile, _channel, _imgSettings);
                    }
                }
            }          
            return topImage;
        }

        /// <summary>
        /// Copies the part of one FOV that falls inside the current strip, blending its edge bands
        /// with the left and top neighbours when needed. It is used both for the centre tile and
        /// for each neighbour tile.
        /// </summary>
        void CopyFovRect(StitchGridItem item, int xOffset, int blockWidth, Mat fovMat, bool isCenter)
        {
            if (!IsWithinBounds(item, xOffset, blockWidth))
                return;
            int width;

            // The Fov's top left corner in the centric strip
            var src = new Point(item.SourceRect.X, item.SourceRect.Y);
            // The object's top left corner in the big frame image
            var dest = new Point((int)Math.Round(item.DestRect.X), (int)Math.Round(item.DestRect.Y));

            CheckNegativeCoords(ref src, ref dest);

            GetImageXCoordinate(xOffset, blockWidth, ref src, ref dest, out width);
            // Skips the tile when clipping leaves nothing to copy, such as a tile ending before
            // the strip or a source start past the cell edge.
            if ((src.X < 0) || (src.Y < 0) || (width <= 0) || (dest.X < 0) || (dest.Y < 0))
            {
                _logger.LogInformation(string.Format("Stitching Error: negative coordinates found."));
                return;
            }

            StitchGridItem topItem;
            StitchGridItem leftItem;

            try
            {
                CreateDestinationRectangle(src, dest, ref width, out int height, out Rectangle srcRect, out Rectangle destRect);

                // The band is 8% of the cell width. Example: 5472 gives 437.76, rounded to 438 for
                // the neighbour checks, while Blend receives the unrounded 437.76.
                double actoverlap = 0.08 * _cellWidth;
                int overlapWidth = (int)Math.Round(actoverlap);


                // Instantiate a Mat image from the Source Roi to the destination Roi
                using (Mat srcRoi = new Mat(fovMat, srcRect))
                using (Image<Gray, ushort> leftImage = IsBlendingInX(item, src.X, overlapWidth, out leftItem))
                using (Image<Gray, ushort> topImage = IsBlendingInY(item, src.Y, overlapWidth, out topItem))
                {
                    // This direct copy is taken only when the tile has no grid neighbour on the
                    // left or above. If a neighbour exists but the region starts past the band,
                    // both images are null, Blend blends nothing and returns a plain copy of the
                    // source region.
                    if (leftImage == null && topImage == null && leftItem == null && topItem == null)
                    {
                        // check for debugging option
                        if (_imgSettings.DebugFovStitching)
                        {
                            if (isCenter)
                            {
                                // add text overlay to the raw FoV: only for debugging
                                AddTextOverlay(srcRoi, item);
                            }
                        }
                        _channelImage.CopyToCurrentColumnSubRegion(srcRoi, destRect);
                    }
                    else
                    {
                        // Blend the Mat image with neighboring Image images of left and top
                        using (Mat blendedImage = Blend(actoverlap, srcRect, item,  leftItem, topItem, srcMat: srcRoi, leftImage, topImage))
                        {
                            // check for debugging option
                            if (_imgSettings.DebugFovStitching)
                            {
                                if (isCenter)
                                {
                                    // add text overlay to the blended FoV: only for debugging
                                    AddTextOverlay(blendedImage, item);
                                }
                            }
                            _channelImage.CopyToCurrentColumnSubRegion(blendedImage, destRect);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // A failure on one tile is logged and the column continues with the next row.
                _logger.LogError(string.Format("Stitching error:{0}", e.Message));
            }
        }
        /// <summary>
        /// Builds a new image the size of the source region. Left and top bands are cross-faded
        /// with the neighbour pixel at the same stitched position, and the rest is copied from the
        /// source.
        /// </summary>
        Mat Blend(double overlapWidth, Rectangle srcRect, StitchGridItem item, 
            StitchGridItem leftItem, StitchGridItem topItem, Mat srcMat, Image<Gray, ushort> leftImage, Image<Gray, ushort> topImage)
        {
            using (var image = srcMat.ToImage<Gray, ushort>(false))
            {
                var width = srcMat.Width;
                var height = srcMat.Height;
                Image<Gray, ushort> dstImage = new Image<Gray, ushort>(width, height);
                ushort[,,] dst = null, left = null, top = null;
                ushort[,,] srcBuf = image.Data;
                if (leftImage != null) left = leftImage.Data;
                if (topImage != null) top = topImage.Data;

                dst = dstImage.Data;

                double leftFovLeft = 0;
                double leftFovTop = 0;

                int blendingX = 0;
                int blendingY = 0;

                // The band width is reduced by where the region starts in the cell. Example:
                // 437.76 - 100 with a wide region gives 337 columns after truncation; a start past
                // the band gives zero or less.
                int overlapX = (int)Math.Min(width, overlapWidth - srcRect.X);
                int overlapY = (int)Math.Min(height, overlapWidth - srcRect.Y);

                if (left != null)
                {
                    // blending with left image

                    if (leftItem != null)
                    {
                        // update the offset between two fovs
                        leftFovLeft = item.DestRect.X - leftItem.DestRect.X + srcRect.X;
                        // These map source pixel (i, j) to the neighbour's pixel coordinates using
                        // the difference of their stitched positions. Example: tile at X 1840,
                        // neighbour at 0 and srcRect.X 0 make column j read neighbour column 1840
                        // + j.
                        leftFovTop = item.DestRect.Y - leftItem.DestRect.Y + srcRect.Y;
                    }

                    // calculate blending factors

                    double[] blendingFactor = new double[overlapX];
                    for (int m = 0; m < overlapX; m++)
                    {
                        // Weight rises from 0 at the band's outer edge toward 1 inside; for
                        // example with a band of 4 copied from column 0 the weights are 0, 0.25,
                        // 0.5, 0.75, so column 0 takes the neighbour value only.
                        blendingFactor[m] = (m + srcRect.X) / overlapWidth;
                    }

                    // Every row of the region is blended over the band columns, so the left band
                    // is complete and the final copy can start at blendingX.
                    for (int i = 0; i < height; i++)
                    {
                        for (int j = 0; j < overlapX; j++)
                        {
                            var lambda = blendingFactor[j];
                            int offsetX = (int)Math.Round(leftFovLeft + j);
                            int offsetY = (int)Math.Round(leftFovTop + i);

                            var srcValue = srcBuf[i, j, 0];
                            // Positions that fall outside the neighbour's cell keep the source
                            // value unchanged.
                            if (offsetX < _cellWidth && offsetY >= 0 && offsetY < _cellHeight)
                            {
                                var leftValue = left[offsetY, offsetX, 0];
                                dst[i, j, 0] = (ushort)Math.Round(lambda * srcValue + (1 - lambda) * leftValue);
                            }
                            else
                            {
                                dst[i, j, 0] = srcValue;
                            }
                        }
                    }
                    blendingX = overlapX;
                }

                if (top != null)
                {
                    // blending with top image
                    if (topItem != null)
                    {
                        // update the offset between two fovs
                        leftFovLeft = item.DestRect.X - topItem.DestRect.X + srcRect.X;
                        // The same offset variables are reused, now measured against the tile
                        // above.
                        leftFovTop = item.DestRect.Y - topItem.DestRect.Y + srcRect.Y;
                    }

                    // calculate blending factors
                    double[] blendingFactor = new double[overlapY];
                    for (int m = 0; m < overlapY; m++)
                    {
                        // Unlike the left band, these weights depend only on the row within the
                        // band, not on srcRect.Y. Example: overlapY 4 gives 0, 0.25, 0.5, 0.75.
                        blendingFactor[m] = (double)m / overlapY;
                    }

                    // This pass reads srcBuf rather than dst, so where the two bands meet at the
                    // top-left, these values replace the left-blended ones.
                    for (int i = 0; i < overlapY; i++)
                    {
                        var lambda = blendingFactor[i];
                        for (int j = 0; j < width; j++)
                        {
                            int offsetY = (int)Math.Round(leftFovTop + i);
                            int offsetX = (int)Math.Round(leftFovLeft + j);

                            var srcValue = srcBuf[i, j, 0];
                            if (offsetY < _cellHeight && offsetX >= 0 && offsetX < _cellWidth)
                            {
                                var topValue = top[offsetY, offsetX, 0];
                                dst[i, j, 0] = (ushort)Math.Round(lambda * srcValue + (1 - lambda) * topValue);
                            }
                            else
                            {
                                dst[i, j, 0] = srcValue;
                            }
                        }
                    }
                    blendingY = overlapY;
                }

                // copy the rest of region from src to roi
                var matDest = dstImage.Mat;    // reference rather than copy

                // Only the area right of the left band and below the top band is left to copy,
                // since each band was written across its full length above. With no band blended,
                // this copies the whole region.
                var copyRect = new Rectangle(blendingX, blendingY, matDest.Width - blendingX, matDest.Height - blendingY);

                if (copyRect.Width > 0 && copyRect.Height > 0)
                {
                    using (var dstRoi = new Mat(matDest, copyRect))
                    using (var srcRoi = new Mat(srcMat, copyRect))
                    {
                        srcRoi.CopyTo(dstRoi);
                    }
                }

                // The returned Mat is dstImage's data; CopyFovRect disposes it after writing it
                // into the column.
                return matDest;
            }
        }

        void AddTextOverlay(Mat srcRoi, StitchGridItem item)
        {
            // Draws the tile's row and column at the region centre in the top 16-bit grey value.
            // It is called only when DebugFovStitching is on, and only for the centre tile.
            Point position = new Point(srcRoi.Width / 2, srcRoi.Height / 2);
            CvInvoke.PutText(srcRoi, $"R={item.Row},C={item.Col}", position, FontFace.HersheyPlain, 4.0, new Gray(65535).MCvScalar, 1, LineType.EightConnected, false);
        }

        /// <summary>
        /// Writes the part of a neighbouring column's FOV that reaches into this strip.
        /// Out-of-range columns and tiles outside the strip are skipped before any image is loaded.
        /// isCenter is false, so no debug label is drawn.
        /// </summary>
        void GetSubFov(int col, int row, int xOffset, int blockWidth)
        {
            if ((col >= 0) && (col < _grid.Cols))
            {
                StitchGridItem item = _grid[col, row];
                if (item != null)
                {
                    if (!IsWithinBounds(item, xOffset, blockWidth))
                        return;

                    using (Mat fovMat = _getMat(item.Tile, _channel, _imgSettings))
                    {
                        if (fovMat != null)
                        {
                            CopyFovRect(item, xOffset, blockWidth, fovMat, false);
                        }
                    }
                }
            }
        }

        Image<Gray, ushort> _getImage(ScanTile scanTile, string channel, Settings settings)
        {
            // The tile's channel path is the cache key. The settings parameter does not affect the
            // result.
            string Path = scanTile[channel];
            var img = _fovImageSource[Path];
            return img.ToImage<Gray,ushort>(false);

        }
        Mat _getMat(ScanTile scanTile, string channel, Settings settings)
        {
            string Path = scanTile[channel];
            var fov = _fovImageSource[Path];
            // Wraps the whole cached image as an OpenCV region of interest, which shares its
            // pixels rather than copying them. Callers dispose this wrapper per use.
            var mat = new Mat(fov, new Rectangle(0, 0, fov.Width, fov.Height));
            return mat;
        }



        #region IDispose Implementations

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the disposing path does any work. The column is nulled in finally, so even a failed
        /// dispose is not repeated.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            if (disposing)
            {
                // Set before the column is disposed, so a repeat call returns at once even if this
                // one throws.
                _disposed = true;
                try
                {
                    if (_channelImage != null)
                    {
                        _channelImage.Dispose();
                    }
                }
                // catch all exceptions
                catch (Exception ex)
                {
                    _logger?.LogError(ex, "Error in TileSticher dispose: ", ex.Message);
                }
                finally
                {
                    _channelImage = null;
                }
            }
        }
        #endregion
    }
}
