/*
 * Describes one tile's place in a stitched mosaic: a floating-point destination rectangle in the
 * mosaic and an integer source rectangle in the tile image. The image comes from either a ScanTile
 * or a plain filename, chosen by the constructor. StitchGrid writes Row and Col when the item is
 * stored and sets Point through its internal setter. Overlap sizes, focus score and the
 * default-position flag are mutable values that other code sets and reads.
 */
namespace TalviTo.Common.Image.Core
{
    using System;
    using System.Linq;
    using System.Drawing;

    public class StitchGridItem
    {
        private RectangleF _destRect;
        private Rectangle _sourceRect;
        private ScanTile _scanTile;
        private PointXYZ _point;
        private double _focusScore;
        
        private double _overlapWidth;
        private double _overlapHeight;

        private int _row;
        private int _col;

        /// <summary>
        /// Starts false; nothing in this class sets it, so it changes only through the DefaultPos
        /// setter.
        /// </summary>
        private bool _defaultPos;

        private string _filename;

     
        /// <summary>
        /// Private, so each item is built with both rectangles and a tile or filename.
        /// </summary>
        private StitchGridItem() // don't allow this
        {
        }

        public StitchGridItem(ScanTile Tile, RectangleF DestRect, Rectangle SourceRect)
        {
            // Filename stays null with this constructor unless set later.
            _scanTile = Tile;
            
            _destRect = DestRect;

            _sourceRect = SourceRect;

           
        }

        // works directly from a filename
        public StitchGridItem(string filename, RectangleF DestRect, Rectangle SourceRect)
        {
            // Tile stays null with this constructor, and it has no setter, so such an item never
            // gets a ScanTile.
            _filename = filename;

            _destRect = DestRect;

            _sourceRect = SourceRect;
        }

        public bool DefaultPos
        {
            get
            {
                return _defaultPos;
            }
            set
            {
                _defaultPos = value;
            }
        }

        public ScanTile Tile
        {
            get
            {
                return _scanTile;
            }
        }

        public RectangleF DestRect
        {
            get
            {
                return _destRect;
            }
            set
            {
                _destRect = value;
            }
        }
        /// <summary>
        /// Read-only after construction, unlike DestRect, which callers may move.
        /// </summary>
        public Rectangle SourceRect
        {
            get
            {
                return _sourceRect;
            }
        }

        public double OverlapWidth
        {
            get
            {
                return _overlapWidth;
            }
            set
            {
                _overlapWidth = value;
            }
        }

        public double OverlapHeight
        {
            get
            {
                return _overlapHeight;
            }
            set
            {
                _overlapHeight = value;
            }
        }

        /// <summary>
        /// Overwritten by the StitchGrid indexer setter whenever the item is stored in a cell.
        /// </summary>
        public int Row
        {
            get
            {
                return _row;
            }
            set
            {
                _row = value;
            }
        }

        public int Col
        {
            get
            {
                return _col;
            }
            set
            {
                _col = value;
            }
        }

        public PointXYZ Point
        {
            get
            {
                return _point;
            }
            // Internal, so outside assemblies can only read the point; StitchGrid.SetGridItemPoint
            // sets it.
            internal set
            {
                _point = value;
            }
        }

        public double FocusScore
        {
            get
            {
                return _focusScore;
            }
            set
            {
                _focusScore = value;
            }
        }

        /// <summary>
        /// Prints both rectangles, e.g. "Dest: [X:0 Y:0 Width:512 Height:512]  Source: [X:0 Y:0
        /// Width:512 Height:512]"; the tile, filename and grid position are left out.
        /// </summary>
        public override string ToString()
        {
            return String.Format("Dest: [X:{0} Y:{1} Width:{2} Height:{3}]  Source: [X:{4} Y:{5} Width:{6} Height:{7}]",
                _destRect.X,
                _destRect.Y,
                _destRect.Width,
                _destRect.Height,

                _sourceRect.X,
                _sourceRect.Y,
                _sourceRect.Width,
                _sourceRect.Height
                );

        }

        /// <summary>
        /// Settable at any time, whichever constructor was used.
        /// </summary>
        public string Filename
        {
            get { return _filename; }
            set { _filename = value; }
        }
    }
}
