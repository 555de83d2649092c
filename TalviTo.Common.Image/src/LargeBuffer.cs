using System;
using System.Collections.Generic;
using System.Drawing;
using Emgu.CV;
using Emgu.CV.CvEnum;
using Emgu.CV.Structure;
using Emgu.CV.Util;

/// <summary>
/// LargeBuffer class that simulates a large matrix
/// constructed using a grid of equally sized smaller buffers. 
/// This matrix handles:
/// 1) Addressing the correct small buffer with the correct offset inside it, to allow dealing with
/// the large buffer as if it is a single buffer - performing operations.
/// 2) The borders of each small buffer, to make sure that if we are operating
/// on sub ROIs that are located on the edge of 2 different small buffer, that the data is not corrupted.
/// 3) The ROI used to access the large buffer can also be bigger or smaller then the dimensions 
/// of the small buffers.
/// </summary>
public class LargeBuffer : IDisposable
{
    // Required tile size member.
    private readonly Size _tileSize;

    /// <summary>
    /// Tiles are stored row-major: index = tileY * gridWidth + tileX, matching LinearTileIndex.
    /// </summary>
    private List<Mat> _bufferTiles;
    private readonly Size _largeBufferSize;
    private readonly DepthType _depth;
    private readonly int _numChannels;

    /// <summary>
    /// Every tile gets the full tile size, even on the right and bottom edges, so the tile grid can
    /// cover more pixels than the large buffer. Example: 1000x700 with 256x256 tiles gives a 4x3
    /// grid covering 1024x768.
    /// </summary>
    public LargeBuffer(Size size, DepthType depth, int numChannels, Size tileSize)
    {
        _largeBufferSize = size;
        _depth = depth;
        _numChannels = numChannels;
        // Store tile size;  
        _tileSize = tileSize;
        // Create buffer tiles (no overlap)
        Size tileGridSize = TileGridSize();
        // A zero tile dimension makes TileGridSize divide by zero, and an empty size gives no
        // tiles, so ElementSize would then fail.
        int numberOfTiles = tileGridSize.Width * tileGridSize.Height;
        _bufferTiles = new List<Mat>();
        for (int i = 0; i < numberOfTiles; i++)
        {
            // New tiles are not cleared, so regions never written or filled hold whatever the
            // allocation contained.
            _bufferTiles.Add(new Mat(new Size(_tileSize.Width, _tileSize.Height), _depth, _numChannels)
            );
        }
    }

    /// <summary>
    /// Return the Size of the large buffer
    /// </summary>
    public Size Size => _largeBufferSize;

    /// <summary>
    /// Return the number of channels of the buffer
    /// </summary>
    public int NumberOfChannels => _numChannels;

    /// <summary>
    /// Read from the first tile; all tiles share the same depth and channel count, so any tile
    /// gives the same value.
    /// </summary>
    public int ElementSize => _bufferTiles[0].ElementSize;

    /// <summary>
    /// Allows the developer to create a sub ROI like a single buffer, regardless of the 
    /// large buffer being contastructed of a grid of smaller buffers. However, this method is less
    /// performant than the other one.
    /// </summary>
    /// <param name="largeBufferRoi"> The rectangle contianing the ROI from the large buffer coordinate system </param>
    /// <returns> The resulting ROI </returns>
    public Mat SubRegion(Rectangle largeBufferRoi)
    {
        // The result is a new buffer the caller owns and must dispose. Parts of the ROI that fall
        // inside no tile are left uninitialised.
        var roiBuffer = new Mat(largeBufferRoi.Size, _depth, _numChannels);
        foreach (var tileIndex in TileIndicesFromBufferRoi(largeBufferRoi))
        {
            // Get the tile ROI from tile index
            Rectangle tileRoi = TileRoiFromTileIndex(tileIndex);

            // Compute intersection of tile ROI and large buffer ROI
            Rectangle intersectionInLargeCooSys =
                Rectangle.Intersect(largeBufferRoi, tileRoi);

            // Transform intersection rectangle from large coordinate system to small tile coordinate system.
            Rectangle intersectionRectInSmallCoordSystem =
                ChangeLocalCoordinateSystem(intersectionInLargeCooSys, tileRoi.Location);

            // Transform intersection rectangle from large coordinate system to large ROI coordinate system.
            Rectangle intersectionRectInRoiCoordSystem =
                ChangeLocalCoordinateSystem(intersectionInLargeCooSys, largeBufferRoi.Location);

            // The view shares memory with the tile, so the copy below lands in the result without
            // touching the tile.
            var tilePortion =
                TileBufferView(tileIndex, intersectionRectInSmallCoordSystem);
            // This is a view into roiBuffer, so writing to it fills the matching part of the
            // returned buffer.
            var resPortion = new Mat(roiBuffer, intersectionRectInRoiCoordSystem);
            tilePortion.CopyTo(resPortion);
            tilePortion.Dispose();
            resPortion.Dispose();
        }

        return roiBuffer;
    }

    /// <summary>
    /// Copies a given objects to a sub region in the large buffer.
    /// </summary>
    /// <param name="roiBuffer">The buffer to fill the large buffer from.</param>
    /// <param name="largeBufferRoi">The region of interest of the large buffer to copy into.</param>
    public void CopyToSubRegion(Mat roiBuffer, Rectangle largeBufferRoi)
    {
        // roiBuffer must have at least largeBufferRoi's size, and the same depth and channel count
        // as the tiles, or the per-tile copies fail.
        foreach (var tileIndex in TileIndicesFromBufferRoi(largeBufferRoi))
        {
            // Get the tile ROI from tile index
            var tileRoi = TileRoiFromTileIndex(tileIndex);

            // Compute intersection of tile ROI and large buffer ROI
            var intersectionRect = Rectangle.Intersect(largeBufferRoi, tileRoi);

            // Transform intersection rectangle from large coordinate system to small tile coordinate system.
            var inTileRelativeRect = ChangeLocalCoordinateSystem(intersectionRect, tileRoi.Location);
            // Transform intersection rectangle from large coordinate system to ROI coordinate system.
            var inRoiRelativeRect = ChangeLocalCoordinateSystem(intersectionRect, largeBufferRoi.Location);

            var tilePortion = TileBufferView(tileIndex, inTileRelativeRect);
            var resPortion = new Mat(roiBuffer, inRoiRelativeRect);
            // The copy runs from the caller's buffer into the tile view, the reverse of SubRegion.
            // Each tile receives only its intersecting part.
            resPortion.CopyTo(tilePortion);
            tilePortion.Dispose();
            resPortion.Dispose();
        }
    }

    /// <summary>
    /// Fills a rectangle in the large buffer with a single value.
    /// </summary>
    /// <param name="fillValue">Fill value</param>
    /// <param name="largeBufferRoi">Rect to fill, or empty to fill the entire buffer.</param>
    public void Fill(double fillValue, Rectangle largeBufferRoi = new Rectangle())
    {
        // An empty rectangle means fill everything. A rectangle of zero width or height also
        // counts as empty, so it fills the whole buffer rather than nothing.
        if (largeBufferRoi.IsEmpty)
        {
            largeBufferRoi = new Rectangle(new Point(0, 0), _largeBufferSize);
        }

        var fillValueScalar = new MCvScalar(fillValue);
        foreach (var tileIndex in TileIndicesFromBufferRoi(largeBufferRoi))
        {
            // Get the tile ROI from tile index
            var tileRoi = TileRoiFromTileIndex(tileIndex);

            // Compute intersection of tile ROI and large buffer ROI
            var intersectionInLargeCooSys =
                Rectangle.Intersect(largeBufferRoi, tileRoi);

            // Transform intersection rectangle from large coordinate system to small tile coordinate system.
            var intersectionRectInSmallCoordSystem =
                ChangeLocalCoordinateSystem(intersectionInLargeCooSys, tileRoi.Location);

            var tilePortion =
                TileBufferView(tileIndex, intersectionRectInSmallCoordSystem);
            // SetTo on a view writes straight into the tile. The scalar's first component gets
            // fillValue and the others get zero, so on multi-channel tiles only the first channel
            // takes the value.
            tilePortion.SetTo(fillValueScalar);
            tilePortion.Dispose();
        }
    }

    /// <summary>
    /// Calculate the tile grid size from the large buffer size and the tile size. The rounded
    /// up division is to deal with dims that are not multiples of tile size.
    /// </summary>
    /// <returns></returns>
    private Size TileGridSize()
    {
        // Example: width 1000 with tile width 256 gives ceil(3.906) = 4 tile columns.
        return new Size(
            (int)Math.Ceiling((double)_largeBufferSize.Width / _tileSize.Width),
            (int)Math.Ceiling((double)_largeBufferSize.Height / _tileSize.Height));
    }

    /// <summary>
    /// Calculates the linear tile index from a tile index.
    /// </summary>
    /// <param name="tileIndex">Tile index to calculate the linear one.</param>
    /// <returns>Linear tile index</returns>
    private int LinearTileIndex(Point tileIndex)
    {
        // Recomputes the grid each call. Indices outside the grid either map to the wrong tile or
        // go past the list.
        return tileIndex.Y * TileGridSize().Width + tileIndex.X;
    }

    /// <summary>
    /// Given a tile number provide the tile rectangle.
    /// </summary>
    /// <param name="tileIndex"> Tile number </param>
    /// <returns> Rectangle corresponding to the tile </returns>
    private Rectangle TileRoiFromTileIndex(Point tileIndex)
    {
        // Always the full tile rectangle, even when the edge tile extends past the large buffer
        // size.
        return new Rectangle(tileIndex.X * _tileSize.Width, tileIndex.Y * _tileSize.Height, _tileSize.Width,
            _tileSize.Height);
    }

    /// <summary>
    /// For any given rectangle in the large buffer coordinate system provides the
    /// corrseponding tile int he TileButter collection.
    /// </summary>
    /// <param name="largeBufferRoi"> The roi in the large buffer coordinate system </param>
    /// <returns> The tile </returns>
    private List<Point> TileIndicesFromBufferRoi(Rectangle largeBufferRoi)
    {
        // Top left corner of ROI.
        var topLeftCorner = largeBufferRoi.Location;
        // Bottom right corner of ROI.
        var bottomRightCorner = new Point(largeBufferRoi.Right - 1, largeBufferRoi.Bottom - 1);
        // Tile indices of top left corner of ROI.
        var tileIndexTopLeftCorner = new Point(topLeftCorner.X / _tileSize.Width, topLeftCorner.Y / _tileSize.Height);
        // Tile indices of bottom right corner of ROI.
        var tileIndexBottomRightCorner = new Point(bottomRightCorner.X / _tileSize.Width,
            bottomRightCorner.Y / _tileSize.Height);

        // Loop over tiles that intersect the buffer ROI.
        var tileIndicesFromBufferRoi = new List<Point>();
        // Uses integer division of the inclusive corners. Example: tile width 256 and ROI X
        // 250..299 gives tile columns 0..1. Negative coordinates truncate toward zero rather than
        // flooring.
        for (var tileIndexY = tileIndexTopLeftCorner.Y; tileIndexY <= tileIndexBottomRightCorner.Y; tileIndexY++)
        {
            for (var tileIndexX = tileIndexTopLeftCorner.X; tileIndexX <= tileIndexBottomRightCorner.X; tileIndexX++)
            {
                tileIndicesFromBufferRoi.Add(new(tileIndexX, tileIndexY));
            }
        }

        return tileIndicesFromBufferRoi;
    }

    /// <summary>
    /// Returns a buffer at the given location.
    /// </summary>
    /// <param name="tileIndex">Tile index.</param>
    /// <param name="tileRoi">Region of interest.</param>
    /// <returns></returns>
    private Mat TileBufferView(Point tileIndex, Rectangle tileRoi)
    {
        var linTileIndex = LinearTileIndex(tileIndex);
        // Returns a view onto the tile's memory; the caller disposes the header, and the tile
        // stays owned by this buffer.
        return new Mat(_bufferTiles[linTileIndex], tileRoi);
    }

    /// <summary>
    /// Change the local (relative) coordinate system of a rectangle. If the origin of the large
    /// buffer is defined as 0,0 then the new origin offset needed to relocalize the rectangle
    /// in the new local (relative) coordinate system is newCoordinateSystemOrigin.
    /// </summary>
    /// <param name="rect">Rectangle whos location must be relocalized.</param>
    /// <param name="newCoordinateSystemOrigin">New coordinate system origin.</param>
    /// <returns></returns>
    private Rectangle ChangeLocalCoordinateSystem(Rectangle rect, Point newCoordinateSystemOrigin)
    {
        // Only the location shifts; the size is kept.
        return new Rectangle(rect.X - newCoordinateSystemOrigin.X, rect.Y - newCoordinateSystemOrigin.Y, rect.Width,
            rect.Height
        );
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        // Clearing the list makes a repeated Dispose a no-op.
        if (!disposing || _bufferTiles.Count == 0) return;
        foreach (var tile in _bufferTiles)
        {
            tile.Dispose();
        }

        _bufferTiles.Clear();
    }
}
