using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;

using TalviTo.Common.Image.Data.Enums;

namespace TalviTo.Common.Image.Core
{
    /// <summary>
    /// The base implementation of IScanFile that provides basic processing of the Scan configuration file,
    /// and consumes clearly-defined abstract methods to support processing of different file formats
    /// </summary>
    public abstract class AbstractScanFile : IScanFile
    {
        /// <summary>
        /// Key for image size property
        /// </summary>
        protected const string ImageSizeLabel = "ImageSize_um";
        /// <summary>
        /// End of file label for imd file
        /// </summary>
        protected const string EndFileLabel = "EndFile";
        /// <summary>
        /// Label for stage info
        /// </summary>
        protected const string StageLabel = "Stage";
        /// <summary>
        /// Label for block info
        /// </summary>
        protected const string BlockLabel = "Block";
        /// <summary>
        /// Key for wavelengths count
        /// </summary>
        protected const string WavelengthsLabel = "NWavelengths";
        /// <summary>
        /// Key for channel names
        /// </summary>
        protected const string WaveNameLabel = "WaveName";
        /// <summary>
        /// Key for background tile type
        /// </summary>
        protected const string BackgroundLabel = "Background";
        /// <summary>
        /// Key for foreground tile type
        /// </summary>
        protected const string ForegroundLabel = "Foreground";
        /// <summary>
        /// Key for overview tile
        /// </summary>
        protected const string OverviewLabel = "Overview";
        /// <summary>
        /// Default image size
        /// </summary>
        protected const double DefaultImageSize = 665.6;
        /// <summary>
        /// Scan id
        /// </summary>
        protected readonly Guid _scanId;
        /// <summary>
        /// Scan directory path
        /// </summary>
        protected readonly string _baseDirPath;
        /// <summary>
        /// Scan image size on microns
        /// </summary>
        protected readonly double _imageSizeUm;
        /// <summary>
        /// Channels information
        /// </summary>
        protected readonly Dictionary<string, int> _channels;
        /// <summary>
        /// Imd data as dictionary
        /// </summary>
        protected readonly Dictionary<string, string> _properties;
        /// <summary>
        /// Dictionary with block and stage information
        /// </summary>
        protected readonly Dictionary<int, IList<StageInfo>> _blockAndStageInfo;
        /// <summary>
        /// Dictionary with scan data
        /// </summary>
        protected readonly Dictionary<ScanLocation, ScanTile> _grid;
        /// <summary>
        /// Dictionary with block data
        /// </summary>
        protected readonly Dictionary<int, List<ScanLocation>> _block;
        /// <summary>
        /// Scan tiles information
        /// </summary>
        protected int _rows, _cols, _numFovs;

        /// <summary>
        /// Conctructor not default
        /// </summary>
        /// <param name="scanFilePath"></param>
        public AbstractScanFile(string scanFilePath)
        {
            // The file name without extension must be a GUID; it becomes the scan id.
            string guidString = Path.GetFileNameWithoutExtension(scanFilePath);
            if (!Guid.TryParse(guidString, out _scanId))
                throw new ArgumentException("Unrecognized scan id: " + guidString);
            if (!File.Exists(scanFilePath))
                throw new ArgumentException("Cannot access scan config file: " + scanFilePath);

            _baseDirPath = Path.GetDirectoryName(scanFilePath);
            _properties = new Dictionary<string, string>();
            // Properties must be parsed before the image size and channel lookups that follow,
            // because both read _properties.
            ParseProperties(scanFilePath);

            _imageSizeUm = GetDoubleProperty(ImageSizeLabel);
            // A missing or unparsable size reads as 0 and falls back to 665.6.
            if (_imageSizeUm == 0) _imageSizeUm = DefaultImageSize;

            _channels = new Dictionary<string, int>();
            ParseChannels();

            _blockAndStageInfo = new Dictionary<int, IList<StageInfo>>();
            // Stage parsing fills _rows, _cols and _numFovs, which BuildGridData and
            // FirstFovFilename depend on.
            ParseFovInfo(scanFilePath);
            _block = new Dictionary<int, List<ScanLocation>>();
            _grid = new Dictionary<ScanLocation, ScanTile>();
            BuildGridData();
        }
        /// <summary>
        /// Read imd file and parse properties
        /// </summary>
        /// <param name="scanFilePath"></param>
        private void ParseProperties(string scanFilePath)
        {
            using (StreamReader reader = new StreamReader(File.OpenRead(scanFilePath)))
            {
                while (!reader.EndOfStream)
                {
                    string[] line = reader.ReadLine().Split(',');
                    for (var i = 0; i < line.Length; i++)
                    {
                        line[i] = line[i].Trim('\"', ' ');
                    }
                    // Only two-field lines are kept, and stage, block and end markers are skipped.
                    // A repeated key throws from Dictionary.Add.
                    if (line is { Length: 2 } && !line[0].Equals(EndFileLabel)
                        && !line[0].StartsWith(StageLabel) && !line[0].StartsWith(BlockLabel))
                    {
                        _properties.Add(line[0], line[1]);
                    }
                }
            }
        }
        /// <summary>
        /// Read imd file and parse channels information
        /// </summary>
        private void ParseChannels()
        {
            // A missing or non-numeric NWavelengths reads as 0 and is rejected.
            int channelCount = GetIntProperty(WavelengthsLabel);
            if (channelCount == 0)
            {
                throw new Exception("NWavelengths property missing or invalid.");
            }
            for (int i = 1; i <= channelCount; i++)
            {
                // Channels are numbered from 1 in WaveName1..N order. A missing WaveName entry
                // throws on Trim, and a duplicate name throws on Add.
                string channel = GetProperty(WaveNameLabel + i).Trim();
                _channels.Add(channel, i);
            }
        }
        /// <summary>
        /// Read imd file and Parse FOV info
        /// </summary>
        /// <param name="scanFilePath"></param>
        private void ParseFovInfo(string scanFilePath)
        {
            using (StreamReader reader = new StreamReader(File.OpenRead(scanFilePath)))
            {
                int blockIndex = -1;
                while (!reader.EndOfStream)
                {
                    string[] line = reader.ReadLine().Split(',');
                    for (var i = 0; i < line.Length; i++)
                    {
                        line[i] = line[i].Trim('\"', ' ');
                    }
                    if (line is { Length: 2 })
                    {
                        string label = line[0];
                        string value = line[1];
                        if (label.StartsWith(BlockLabel))
                        {
                            // Each Block line starts a new list. A Stage line before any Block
                            // line would index -1 and throw.
                            _blockAndStageInfo[++blockIndex] = new List<StageInfo>();
                        }
                        else if (label.StartsWith(StageLabel) && !value.Equals(OverviewLabel))
                        {
                            var splits = value.Split('_');
                            // Strips a three-character prefix from the row and column parts and
                            // the five-character "Stage" prefix from the label. Entries that fail
                            // to parse are skipped silently.
                            if (int.TryParse(splits[0].Remove(0, 3), out var row) && 
                                int.TryParse(splits[1].Remove(0, 3), out var col) &&
                                int.TryParse(label.Remove(0, 5), out var id))
                            {
                                _blockAndStageInfo[blockIndex].Add(new StageInfo
                                {
                                    Stage = id,
                                    Row = row,
                                    Col = col
                                });

                                // Counts are one more than the highest index seen. Example: row 4
                                // gives 5 rows.
                                _numFovs = Math.Max(_numFovs, id + 1);
                                _rows = Math.Max(_rows, row + 1);
                                _cols = Math.Max(_cols, col + 1);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Process gather data, Parse it and build Grid per block
        /// </summary>
        private void BuildGridData()
        {
            foreach (int block in _blockAndStageInfo.Keys)
            {
                _block[block] = new List<ScanLocation>();
                foreach (StageInfo info in _blockAndStageInfo[block])
                {
                    ScanTile scanTile = new ScanTile(_baseDirPath, _scanId.ToString(), info.Stage, _channels);
                    ScanLocation scanLocation = new ScanLocation(info.Col, info.Row);
                    _block[block].Add(scanLocation);
                    // Two stages sharing the same column and row throw here, because grid keys are
                    // unique.
                    _grid.Add(scanLocation, scanTile);
                }
            }
        }

        /// <summary>
        /// Cconcrete method to search a property
        /// </summary>
        /// <param name="property"></param>
        /// <returns></returns>
        public string GetProperty(string property)
        {
            if (!_properties.ContainsKey(property))
                return null;
            return _properties[property];
        }
        /// <summary>
        /// Concrete method to Get int property
        /// </summary>
        /// <param name="property"></param>
        /// <returns></returns>
        public int GetIntProperty(string property)
        {
            // Returns 0 when the property is missing or does not parse.
            int.TryParse(GetProperty(property), out var value);
            return value;
        }
        /// <summary>
        /// Concrete method to Get double property
        /// </summary>
        /// <param name="property"></param>
        /// <returns></returns>
        public double GetDoubleProperty(string property)
        {
            double.TryParse(GetProperty(property), System.Globalization.NumberStyles.Float,
                System.Globalization.CultureInfo.InvariantCulture, out var value);
            return value;
        }

        /// <summary>
        /// Property to get Scan directory path
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic",
            Justification = "Method currently writes to console")]
        public string BaseDirPath
        {
            get
            {
                return _baseDirPath;
            }
        }
        /// <summary>
        /// Property to get scan id
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic",
            Justification = "Method currently writes to console")]
        public Guid ScanId
        {
            get
            {
                return _scanId;
            }
        }
        /// <summary>
        /// Property to get Channel list
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic",
            Justification = "Method currently writes to console")]
        public IReadOnlyList<string> ImageChannels
        {
            get
            {
                return _channels.Keys.ToList();
            }
        }
        /// <summary>
        /// Property to get image size in microns
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic",
            Justification = "Method currently writes to console")]
        public double ImageSize_um
        {
            get
            {
                return _imageSizeUm;
            }
        }
        /// <summary>
        /// Property to get scan rows
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic",
            Justification = "Method currently writes to console")]
        public int Rows
        {
            get
            {
                return _rows;
            }
        }
        /// <summary>
        /// Property to get scan cols
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic",
            Justification = "Method currently writes to console")]
        public int Cols
        {
            get
            {
                return _cols;
            }
        }
        /// <summary>
        /// Property to get scan fov count
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic",
            Justification = "Method currently writes to console")]
        public int FovCount
        {
            get
            {
                return _numFovs;
            }
        }
        /// <summary>
        /// Function to determine if Col, Row is on Grid
        /// </summary>
        /// <param name="col"></param>
        /// <param name="row"></param>
        /// <param name="scanTile"></param>
        /// <returns></returns>
        public bool FovExist(int col, int row, out ScanTile scanTile)
        {
            scanTile = GetScanTileAtPoint(new ScanLocation(col, row));
            return scanTile != null;
        }
        /// <summary>
        /// Function to get Fov Number for a given Col, Row pair
        /// </summary>
        /// <param name="col"></param>
        /// <param name="row"></param>
        /// <returns></returns>
        public int FovNumber(int col, int row)
        {
            ScanTile tile = GetScanTileAtPoint(new ScanLocation(col, row));
            if (tile == null)
                return -1;
            return tile.FovNumber;
        }
        /// <summary>
        /// Function to get first FOV filename
        /// </summary>
        /// <returns></returns>
        public string FirstFovFilename()
        {
            // Scans row by row and returns the first tile whose first-channel file exists on disk,
            // or null if there is none.
            for (int row = 0; row < _rows; row++)
            {
                for (int col = 0; col < _cols; col++)
                {
                    ScanLocation loc = new ScanLocation(col, row);
                    if (_grid.ContainsKey(loc))
                    {
                        string fileName = _grid[loc][ImageChannels.First()];
                        if (File.Exists(fileName))
                            return fileName;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Property to get Scan tile at a given point
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public ScanTile this[ScanLocation index]
        {
            get
            {
                if (!_grid.ContainsKey(index))
                {
                    return null;
                }
                return _grid[index];
            }
        }
        /// <summary>
        /// Function to get Scan tile at a particular point (Col, Row)
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public ScanTile GetScanTileAtPoint(ScanLocation index)
        {
            if (!_grid.ContainsKey(index))
            {
                return null;
            }
            return _grid[index];
        }
        /// <summary>
        /// Get Scan locations list for given block index
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public List<ScanLocation> GetBlockListAt(int index)
        {
            // This assumes block keys run 0..Count-1 without gaps, which ParseFovInfo produces.
            if (index < 0 || index >= _block.Count)
            {
                return null;
            }
            return _block[index];
        }
        /// <summary>
        /// Function to get block count
        /// </summary>
        /// <returns></returns>
        public int GetBlockCount()
        {
            return _block.Count;
        }
        /// <summary>
        /// Property to get or set background image tile
        /// </summary>
        public ScanTile BackgroundTile { get; protected set; }
        /// <summary>
        /// Property to get or set foreground image tile
        /// </summary>
        public ScanTile ForegroundTile { get; protected set; }
        /// <summary>
        /// Property to get or set Dark image tile
        /// </summary>
        public ScanTile DarkImageTile { get; protected set; }
        /// <summary>
        /// Property to get or set overview image tile
        /// </summary>
        public ScanTile Overview { get; protected set; }
        /// <summary>
        /// Property to get or set Fov width in pixels, this is virtual since need to be implemented by the subclasses
        /// </summary>
        public virtual int FovWidth_px { get; protected set; }
        /// <summary>
        /// Property to get or set Fov height in pixels, this is virtual since need to be implemented by the subclasses
        /// </summary>
        public virtual int FovHeight_px { get; protected set; }
    }
}
