using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Linq;

using BitMiracle.LibTiff.Classic;
using System;

namespace TalviTo.Common.Image.Core
{
    /// <summary>
    /// Construct a new class with a given Initialization image. If opening a pyramid image to merge into,
    /// this should be the first source file to be merged
    /// </summary>
    public class PyramidalTiffDimensions
    {
        /// <summary>
        /// Height of image file in pixels
        /// </summary>
        private int _height;
        /// <summary>
        /// Width of image file in pixels
        /// </summary>
        private int _width;
        /// <summary>
        /// Number of zoomLevels in the image file
        /// </summary>
        private int _zoomLevels;
        /// <summary>
        /// Pixel size of a tile in the tiff
        /// </summary>
        private int _tileSize;
        /// <summary>
        /// Number of Tile columns
        /// </summary>
        private int _tileCols;
        /// <summary>
        /// Number of Tile rows
        /// </summary>
        private int _tileRows;
        /// <summary>
        /// Spacings list, one pair per zoomlevel
        /// </summary>
        private List<object> _spacings;
        /// <summary>
        /// X Offset of the image file
        /// </summary>
        private int? _xOffset;
        /// <summary>
        /// Y Offset of the image file
        /// </summary>
        private int? _yOffset;
        /// <summary>
        /// Physical X size in millimeters
        /// </summary>
        private float _physicalSizeXInMM;
        /// <summary>
        /// Physical Y size in millimeters
        /// </summary>
        private float _physicalSizeYInMM;

        /// <summary>
        /// Property to get image height
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic",
            Justification = "Method currently writes to console")]
        public int Height
        {
            get
            {
                return _height;
            }
        }
        /// <summary>
        /// Property to get image width
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic",
            Justification = "Method currently writes to console")]
        public int Width
        {
            get
            {
                return _width;
            }
        }
        /// <summary>
        /// Property to get image number of zoom levels
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic",
            Justification = "Method currently writes to console")]
        public int ZoomLevels
        {
            get
            {
                return _zoomLevels;
            }
        }
        /// <summary>
        /// Property to get image spacing of each image level
        /// Spacing list of pairs to define the X and Y spacing in millimeters per pixel
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic",
            Justification = "Method currently writes to console")]
        public List<object> Spacings
        {
            get
            {
                return _spacings;
            }
        }
        /// <summary>
        /// Property to get tile size in pixels
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic",
            Justification = "Method currently writes to console")]
        public int TileSize
        {
            get
            {
                return _tileSize;
            }
        }
        /// <summary>
        /// Property to get image number of tiles in x
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic",
            Justification = "Method currently writes to console")]
        public int TileCols
        {
            get
            {
                return _tileCols;
            }
        }
        /// <summary>
        /// Property to get image number of tiles in y
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic",
            Justification = "Method currently writes to console")]
        public int TileRows
        {
            get
            {
                return _tileRows;
            }
        }
        /// <summary>
        /// Property to get or set X Pan
        /// </summary>
        public int? XOffset
        {
            get
            {
                return _xOffset;
            }
            set
            {
                _xOffset = value;
            }
        }
        /// <summary>
        /// Property to get or set Y Pan
        /// </summary>
        public int? YOffset
        {
            get
            {
                return _yOffset;
            }
            set
            {
                _yOffset = value;
            }
        }
        /// <summary>
        /// Get physical X size in millimeters
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic",
            Justification = "Method currently writes to console")]
        public float PhysicalSizeXinMM
        {
            get
            {
                return _physicalSizeXInMM;
            }
        }
        /// <summary>
        /// Get physical Y size in millimeters
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic",
            Justification = "Method currently writes to console")]
        public float PhysicalSizeYinMM
        {
            get
            {
                return _physicalSizeYInMM;
            }
        }

        /// <summary>
        /// Populates image dimensions reading the given tiff file.
        /// </summary>
        /// <param name="ImageFilePath"></param>
        public PyramidalTiffDimensions(string ImageFilePath)
        {
            // Tiff.Open returns null rather than throwing on failure, hence the check below.
            using (Tiff imageFile = Tiff.Open(ImageFilePath, "r"))
            {
                if (imageFile == null)
                {
                    throw new System.Exception("Input tiff could not be opened.");
                }
                // Dimensions are read from directory 0, the full-resolution level.
                imageFile.SetDirectory(0);                

                readDimensions(imageFile);
            }
        }
        /// <summary>
        /// Construct a new class with a given Tiff object image
        /// </summary>
        /// <param name="ImageFile"></param>
        public PyramidalTiffDimensions(Tiff ImageFile)
        {
            readDimensions(ImageFile);
        }
        /// <summary>
        /// read image properties
        /// </summary>
        /// <param name="imageFile"></param>
        private void readDimensions(Tiff imageFile)
        {
            // The current directory is restored at the end so the caller's Tiff position is
            // unchanged.
            short currentDir = imageFile.CurrentDirectory();
            _height = imageFile.GetField(TiffTag.IMAGELENGTH)[0].ToInt();
            _width = imageFile.GetField(TiffTag.IMAGEWIDTH)[0].ToInt();
            _zoomLevels = imageFile.NumberOfDirectories();
            // Tile width is used for both axes. Integer division drops partial edge tiles, so a
            // 1000-pixel width with 256-pixel tiles gives 3 columns.
            _tileSize = imageFile.GetField(TiffTag.TILEWIDTH)[0].ToInt();
            _tileCols = _width / _tileSize;
            _tileRows = _height / _tileSize;

            imageFile.SetDirectory(0);
            // Converts the resolution unit to millimetres: 25.4 per inch, 10 per centimetre. Any
            // other unit keeps a factor of 1.
            int units = imageFile.GetFieldDefaulted(TiffTag.RESOLUTIONUNIT).First().ToInt();
            float physicalUnit = 1.0F;
            if (units == (int)ResUnit.NONE)
            {
                throw new FormatException("Resolution unit is not specified.");
            }
            else if (units == (int)ResUnit.INCH)
            {
                physicalUnit = 25.4F;
            }
            else if (units == (int)ResUnit.CENTIMETER)
            {
                physicalUnit = 10F;
            }
            float xResolution = imageFile.GetField(TiffTag.XRESOLUTION).First().ToFloat();
            float yResolution = imageFile.GetField(TiffTag.YRESOLUTION).First().ToFloat();

            // A 96-by-96 resolution is treated as a default. It is replaced with 30769 pixels per
            // centimetre.
            if (xResolution == 96f && yResolution == 96f)
            {
                xResolution = 30769f;
                yResolution = 30769f;
                physicalUnit = 10F;
            }

            // Millimetres per pixel. Example: 30769 px/cm gives 10/30769 ≈ 0.000325 mm.
            float refinedX = physicalUnit / xResolution;
            float refinedY = physicalUnit / yResolution;
            _spacings = new List<Object>();
            _spacings.Add(new
            {
                X = refinedX,
                Y = refinedY
            });
            // The physical extent is fixed at level 0. Lower levels derive their spacing by
            // dividing it by their own pixel size.
            _physicalSizeXInMM = _width * refinedX;
            _physicalSizeYInMM = _height * refinedY;

            for (short directory = 1; directory < _zoomLevels; directory++)
            {
                imageFile.SetDirectory(directory);
                int currentWidth = imageFile.GetField(TiffTag.IMAGEWIDTH).First().ToInt();
                int currentHeight = imageFile.GetField(TiffTag.IMAGELENGTH).First().ToInt();
                _spacings.Add(new
                {
                    X = _physicalSizeXInMM / currentWidth,
                    Y = _physicalSizeYInMM / currentHeight
                });
            }
            imageFile.SetDirectory(currentDir);
        }
    }
}
