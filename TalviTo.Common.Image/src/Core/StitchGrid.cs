/*
 * Holds a fixed Cols by Rows array of StitchGridItem, addressed as [Col, Row]. Storing an item
 * through the indexer writes that column and row back into the item, and SetGridItemPoint sets a
 * stage point on an item already stored. Overall mosaic size, single-FOV size and pixel size are
 * stored values that callers set; nothing here computes them.
 */
namespace TalviTo.Common.Image.Core
{
    using System.Collections.Generic;
    using System.Drawing;
    using TalviTo.Common.Image.Core.Extensions;

    public class StitchGrid
    {
        private StitchGridItem[,] _grid;
        private int _cols;
        private int _rows;

        private int _overallWidth;
        private int _overallHeight;

        private int _fovWidth;
        private int _fovHeight;

        private double _pixelSize;


        public StitchGrid(int Cols, int Rows)
        {
            _cols = Cols;
            _rows = Rows;

            // The first array dimension is the column, matching the [Col, Row] order used
            // everywhere in the class.
            _grid = new StitchGridItem[Cols, Rows];
        }


        public IEnumerable<StitchGridItem> StitchGridItems
        {
            get
            {
                return _grid.ToEnumerable<StitchGridItem>();
            }

        }

        public StitchGridItem this[int Col, int Row]
        {
            get
            {

                // Out-of-range reads return null rather than throwing; e.g. in a 3 by 2 grid,
                // [3,0] or [-1,0] gives null.
                if (Col >= 0 && Row >= 0 && Col < Cols && Row < Rows)
                {
                    return _grid[Col,Row];    
                } else
                {
                   return null;                    
                }
                
            }
            set
            {
                
                // Writes have no range check, unlike reads, so an out-of-range write throws
                // IndexOutOfRangeException.
                _grid[Col,Row] = value;
                _grid[Col, Row].Col = Col;
                _grid[Col, Row].Row = Row;

            }
        }

        public void SetGridItemPoint(int Col, int Row, PointXYZ Point)
        {
            // The cell must already hold an item; the item's Point setter is internal, so this
            // assembly is where points are set.
            _grid[Col, Row].Point = Point;
        }

        public int Cols
        {
            get
            {
                return _cols;
            }
        }

        public int Rows
        {
            get
            {
                return _rows;
            }
        }

        public int OverallHeight
        {
            get
            {
                return _overallHeight;
            }
            set
            {
                _overallHeight = value;
            }
        }

        public int OverallWidth
        {
            get
            {
                return _overallWidth;
            }
            set
            {
                _overallWidth = value;
            }
        }

        /// <summary>
        /// Height and Width are the size of one FOV, stored in _fovHeight and _fovWidth, not the
        /// overall mosaic.
        /// </summary>
        public int Height
        {
            get
            {
                return _fovHeight;
            }
            set
            {
                _fovHeight = value;
            }
        }

        public int Width
        {
            get
            {
                return _fovWidth;
            }
            set
            {
                _fovWidth = value;
            }
        }

        public double PixelSize
        {
            get
            {
                return _pixelSize;
            }
            set
            {
                _pixelSize = value;
            }
        }
    }
}
