/*
 * Preloads the field-of-view tiles of a scan grid into an in-memory cache of Mats, one column
 * window at a time, so that a consumer walking the scan column by column finds neighbouring tiles
 * already decoded. Before loading, ComputeBackground or SetCorrectionParameters estimates each
 * channel's background level and spread from its exposure and a background tile.
 * SetCorrectionParameters also keeps the shading and dark images, and the shading maxima, that
 * LoadMat uses for shading correction. LoadColumnBuffer keeps previous, current and next columns
 * for one channel, while LoadColumnCombinedBuffer keeps current and next columns of multi-channel
 * tiles. The nested Shared object records which file names belong to which column, guards the
 * cache so parallel row loaders can add to it, and frees a column's Mats once the window slides
 * past it.
 */
using System.Drawing;
using Emgu.CV;
using Emgu.CV.Structure;
using Emgu.CV.CvEnum;
using Microsoft.Extensions.Logging;
using TalviTo.Common.Image.Data.Enums;
using TalviTo.Common.Image.Core.Processing;
using TalviTo.Common.Image.Processing;

namespace TalviTo.Common.Image.Core
{
    /// <summary>
    /// Owns every Mat in the cache, and every shading and dark image handed to it, and disposes
    /// them in Dispose. Cached Mats are read back through the indexer by file name.
    /// </summary>
    public class FovImagePreloader : IDisposable
    {
        private readonly IScanFile _scanFile;
        private readonly Settings _imgSettings;
        private bool _disposed;
        private readonly ILogger _logger;

        /// <summary>
        /// Only stored and returned through RotationInDegrees; nothing in this class reads it.
        /// </summary>
        private double _rotationAngleInDegrees;
        /// <summary>
        /// Keyed by channel name. These images are disposed by ClearShadingImages during Dispose,
        /// so the dictionary's contents belong to this object.
        /// </summary>
        private Dictionary<string, Image<Gray, ushort>> _shadingImages = new Dictionary<string, Image<Gray, ushort>>();
        private Dictionary<string, Image<Gray, ushort>> _darkImages = new Dictionary<string, Image<Gray, ushort>>();
        /// <summary>
        /// Filled by ComputeChannelBackground for each channel whose background tile opened
        /// successfully. GetBackground falls back to a constant for channels that are absent.
        /// </summary>
        private Dictionary<string, double> _background = new Dictionary<string, double>();    // nominal mean backgroudn per channel based on exposure
        private Dictionary<string, double> _backgroundStd = new Dictionary<string, double>();    // nominal std of background
        /// <summary>
        /// Filled by SetCorrectionParameters only for channels present in both the dark and the
        /// shading dictionaries. LoadColumnBuffer uses 1 for any other channel.
        /// </summary>
        private Dictionary<string, ushort> _shadingMaxValues = new Dictionary<string, ushort>();    // max shading image pixel value
        /// <summary>
        /// Holds the cached Mats and the per-column file-name lists. It is shared by all parallel
        /// row loaders of one load call.
        /// </summary>
        private Shared _shared = new Shared();
        /// <summary>
        /// Placeholders only; the constructor replaces both with the scan file's tile size.
        /// </summary>
        private int _imageWidth = 2048;
        private int _imageHeight = 2048;

        public FovImagePreloader(IScanFile scanFile, Settings imgSettings, ILogger logger)
        {
            _scanFile = scanFile;
            _imgSettings = imgSettings;
            _logger = logger;
            _imageWidth = scanFile.FovWidth_px;
            _imageHeight = scanFile.FovHeight_px;
        }

        /// <summary>
        /// Returns the value stored for the channel, or the fixed 100.0 when no background was
        /// computed for it, for example because its background tile was missing or failed to open.
        /// </summary>
        public double GetBackground(string channel)
        {
            if (_background.ContainsKey(channel))
            {
                return _background[channel];
            }
            else
            {
                // return the median as default value
                return 100.0;
            }
        }

        /// <summary>
        /// A channel with no computed background reports a spread of 0 rather than an estimate.
        /// </summary>
        public double GetStdBackground(string channel)
        {
            if (_backgroundStd.ContainsKey(channel))
            {
                return _backgroundStd[channel];
            }
            else
            {
                // return 0
                return 0;
            }
        }

        /// <summary>
        /// Compute the background values of the given channels
        /// </summary>
        /// <param name="channelList">A list of channels to compute background back values for</param>
        /// <param name="exposures">Given the exposure values (ms) of the channel, the nominal background value can be estimated accordingly.</param>
        public void ComputeBackground(IEnumerable<string> channelList, Dictionary<int, int> exposures)
        {
            // Replacing both dictionaries leaves no shading or dark images in use. After this call
            // hasShadingImages returns false and LoadMat returns raw, uncorrected tiles.
            _shadingImages = new Dictionary<string, Image<Gray, ushort>>();
            _darkImages = new Dictionary<string, Image<Gray, ushort>>();

            foreach (var channelStr in channelList)
            {
                // The TryParse result is ignored: a name that fails to parse leaves channel at the
                // enum's default value, and that value is then used for the exposure lookup.
                Enum.TryParse(channelStr, out Channel channel);
                // The exposures dictionary is keyed by the channel's integer enum value, not by
                // its name, and indexing throws if that value is missing.
                int exposureInMs = exposures[(int)channel];
                ComputeChannelBackground(channel, exposureInMs);
            }
        }
        /// <summary>
        /// Estimates a nominal background mean, a spread and an upper plausibility limit from the
        /// exposure. It then measures the median of the channel's background tile and stores either
        /// that median or the nominal value. Nothing is stored when the tile is missing or cannot
        /// be opened.
        /// </summary>
        private void ComputeChannelBackground(Channel channel, int exposureInMs)
        {
            // These starting values survive only for a channel the switch below does not handle,
            // when the exposure is positive.
            double estBackView = 100.0;
            double estStdView = 20.0;
            double maxValView = 400;

            // Dividing by 1000.0 keeps fractions, so 500 ms becomes 0.5 s rather than 0. A zero or
            // negative exposure takes the fallback branch further down.
            var exposureInSecs = exposureInMs / 1000.0;
            if (exposureInSecs > 0)
            {
                // Estimate the average intensity by interplating Debug channel data
                //                      estimated avg intensity         +/- std
                // SA Blue              = 145.67*Exposure + 101.08      39.95*Exposure + 1.7213
                // SA Green             = 107.89*Exposure + 101.66      37.083*Exposure + 1.5243
                // PA Green             = 79.688*Exposure + 102.56      36.240*Exposure + 1.3757
                // FL Orange            = 755.86*Exposure + 111.72      160.56*Exposure - 0.8094
                _logger.LogDebug($"Channel {channel.ToString()} has exposure {exposureInSecs:0.00} secs");

                // Each case is a linear fit in seconds. For GREEN at 0.5 s the mean is
                // 145.67*0.5+101.08 = 173.915, the std is 39.95*0.5+1.7213 = 21.696, and the limit
                // is 347.83.
                switch (channel)
                {
                    case Channel.GREEN:
                        estBackView = 145.67 * exposureInSecs + 101.08;
                        estStdView = 39.95 * exposureInSecs + 1.7213;
                        // Most channels accept a measured median up to twice the nominal mean.
                        // Anything brighter is treated as not being background.
                        maxValView = estBackView * 2;
                        break;
                    case Channel.RED:
                        estBackView = 107.89 * exposureInSecs + 101.66;
                        estStdView = 37.083 * exposureInSecs + 1.5243;
                        maxValView = estBackView * 2;
                        break;
                    case Channel.PUR:
                        estBackView = 79.688 * exposureInSecs + 102.56;
                        estStdView = 36.240 * exposureInSecs + 1.3757;
                        maxValView = estBackView * 2;
                        break;
                    case Channel.FL:
                        estBackView = 755.86 * exposureInSecs + 111.72;
                        estStdView = 160.56 * exposureInSecs - 0.8094;
                        // FL uses a fixed limit of 1600 instead of a multiple of its estimate.
                        maxValView = 1600;
                        break;
                    default:
                        break; ;
                }
            }
            else
            {
                // With no usable exposure, fixed estimates are used. FL gets 300/40 with limit
                // 1600, and every other channel gets 100/20 with limit 300.
                _logger.LogDebug($"Exposure for channel {channel.ToString()} is {exposureInSecs}");
                // when exposure is not known
                if (channel == Channel.FL)
                {
                    estBackView = 300;
                    estStdView = 40;
                    maxValView = 1600;
                }
                else
                {
                    estBackView = 100;
                    estStdView = 20;
                    maxValView = 300;
                }
            }

            // The background tile is looked up by the enum's name. A null file name skips
            // measurement, so the Get methods return their defaults for this channel.
            var imageFilename = _scanFile.BackgroundTile[channel.ToString()];
            if (imageFilename != null)
            {
                // The image is disposed at the end of the enclosing block, after its median has
                // been taken.
                using var img = ImageIO.OpenImage(imageFilename, out var success);
                if (success)
                {
                    // Overwritten by the median in both branches below; the truncated estimate is
                    // never used as the result.
                    var backVal = (int)estBackView;
                    if (channel == Channel.FL)
                        {
                            // fluorescent images may have tissue in the middle due to centering so use the lower left quad
                            var halfWidth = img.Width / 2 - 1;
                            var halfHeight = img.Height / 2 - 1;
                            // The lower-left quadrant: for a 2048-pixel square tile it covers
                            // x 0..1022 and y 1023..2045.
                            var roi = new Rectangle(0, halfHeight, halfWidth, halfHeight);
                            // The sub-Mat covers only the ROI, and ToImage copies it into its own
                            // image, which is disposed at the end of this block.
                            using var imgsub = new Mat(img.Mat, roi).ToImage<Gray, ushort>();
                            backVal = Statistics.Median(imgsub);
                        } else
                        {
                            backVal = Statistics.Median(img);
                        }

                        // For the four fitted channels, a median above the limit is replaced by
                        // the nominal estimate. Example: GREEN at 0.5 s with median 400 exceeds
                        // 347.83, so 173.915 is stored.
                        if (channel == Channel.RED || channel == Channel.GREEN || channel == Channel.PUR || channel == Channel.FL)
                        {
                            // The std is always the estimate, never measured from the tile; only
                            // the mean can come from the image.
                            if (backVal > maxValView)
                            {
                                _background.Add(channel.ToString(), estBackView);
                                _backgroundStd.Add(channel.ToString(), estStdView);
                                _logger.LogDebug($"Channel {channel.ToString() } has BG {backVal} larger than expected {maxValView:0.0} so nominal value {estBackView} is used.");
                            } else
                            {
                                // The integer median is stored as the background; for example, a
                                // median of 210 under a limit of 347.83 is kept as 210.0.
                                _background.Add(channel.ToString(), backVal);
                                _backgroundStd.Add(channel.ToString(), estStdView);
                            }
                        } else
                        {
                            _background.Add(channel.ToString(), backVal);
                            _backgroundStd.Add(channel.ToString(), estStdView);
                        }
                        _logger.LogDebug($"Background channel {channel} is {_background[channel.ToString()]:0.00}, std = {_backgroundStd[channel.ToString()]:0.00}");
                }
                else
                {
                    _logger.LogDebug("FovImagePreloader: Unable to find background image file: " + imageFilename);
                }
            }
        }

        /// <summary>
        /// Takes the dictionaries themselves rather than copies. Their images are disposed by this
        /// object's Dispose, so callers give up ownership here. Backgrounds are computed once for
        /// each channel key in darkImages.
        /// </summary>
        public void SetCorrectionParameters(
            Dictionary<string, Image<Gray, ushort>> shadingImages, 
            Dictionary<string, Image<Gray, ushort>> darkImages,
            Dictionary<int, int> exposures
            )
        {
            // These replace any dictionaries set earlier by ComputeBackground or by a previous
            // call.
            this._shadingImages = shadingImages;
            this._darkImages = darkImages;

            // Compute background values
            foreach (KeyValuePair<string, Image<Gray, ushort>> de in darkImages)
            {
                // As in ComputeBackground, a key that fails to parse falls back to the enum
                // default, and the exposure is looked up by the integer enum value.
                Enum.TryParse(de.Key, out Channel channel);
                int exposureInMs = exposures[(int)channel];
                ComputeChannelBackground(channel, exposureInMs);

                // Compute the shading images max pixel values
                if (_shadingImages.ContainsKey(de.Key))
                {
                    // The shading maximum is passed to every LoadMat call for this channel, so it
                    // is computed once here rather than for each tile.
                    DisplayProperties.ImageMinMax(_shadingImages[de.Key], out _, out ushort maxVal);
                    _shadingMaxValues.Add(de.Key, maxVal);
                }
            }
        }

        /// <summary>
        /// Empties all three column lists and disposes every cached Mat, so the next load call
        /// starts a fresh window.
        /// </summary>
        public void ClearBuffer()
        {
            _shared.Clear();
        }

        /// <summary>
        /// Maintains a window of up to three columns for one channel around currentCol. The first
        /// call, or any call after the current column has emptied, loads all neighbours. Later
        /// calls shift the window by one column and load only the new next column. That shift
        /// assumes each such call advances currentCol by exactly one.
        /// </summary>
        public void LoadColumnBuffer(string channel, int currentCol)
        {
            int numCols = _scanFile.Cols;
            int numRows = _scanFile.Rows;

            ParallelOptions po = new ParallelOptions();
            // A per-core multiplier from the settings; for example, 8 processors with a multiplier
            // of 2 allow 16 rows to load at once.
            po.MaxDegreeOfParallelism = Environment.ProcessorCount * _imgSettings.StitchingDegreeOfParallelism;

            // Out-of-range columns do nothing and leave the cache as it was.
            if (currentCol >= 0 && currentCol < numCols)
            {
                Image<Gray, ushort>? shadingImage = null;
                // A placeholder maximum used when the channel has shading but no recorded maximum.
                // Correction only runs in LoadMat when both a shading image and a dark image
                // exist.
                ushort shadingMaxVal = 1;
                if (_shadingImages.ContainsKey(channel))
                {
                    shadingImage = _shadingImages[channel];
                    // The maximum is recorded by SetCorrectionParameters only for channels that
                    // also have a dark image. Otherwise the placeholder stays.
                    if (_shadingMaxValues.TryGetValue(channel, out var maxVal))
                    {
                        shadingMaxVal = maxVal;
                    }
                }

                Image<Gray, ushort>? darkImage = null;
                if (_darkImages.ContainsKey(channel))
                {
                    darkImage = _darkImages[channel];
                }

                // An empty current column means no window is loaded yet, or the previous shift
                // left nothing, so a full reload is needed.
                if (_shared.IsCurrentColumnEmpty())
                {
                    // Clamped to the grid: currentCol 0 with 5 columns loads columns 0 and 1, and
                    // currentCol 4 loads columns 3 and 4.
                    var firstCol = Math.Max(0, currentCol - 1);
                    var lastCol = Math.Min(currentCol + 1, numCols - 1);

                    for (var col = firstCol; col <= lastCol; col++)
                    {
                        // Parallel.For returns only after all rows finish, so the lambda always
                        // sees the value of col from its own loop iteration.
                        Parallel.For(0, numRows, po, row =>
                        {
                            var scanLocation = new ScanLocation(col, row);
                            var scanTile = _scanFile.GetScanTileAtPoint(scanLocation);
                            if (scanTile != null)
                            {
                                var fovImageFilename = scanTile[channel.ToString()];

                                // Track each column's images so we know which images are needed in which column
                                if (col == currentCol - 1)
                                {
                                    _shared.AddPreviousColumn(fovImageFilename);
                                }
                                else if (col == currentCol)
                                {
                                    _shared.AddCurrentColumn(fovImageFilename);
                                }
                                else if (col == currentCol + 1)
                                {
                                    _shared.AddNextColumn(fovImageFilename);
                                }

                                // The file name is recorded in a column list before loading. If it
                                // is already cached, the newly loaded Mat is not stored.
                                var keyValuePair = LoadMat(fovImageFilename, shadingImage, darkImage, shadingMaxVal);
                                if (!_shared.AddMat(keyValuePair.Key, keyValuePair.Value))
                                {
                                    // Image already exists
                                    LogMessage("Image already pre-loaded: " + keyValuePair.Key);
                                }
                            }
                        });
                    }

                    // If there are no images loaded for this column, clear out the related columns as well
                    if (_shared.IsCurrentColumnEmpty())
                    {
                        // No tile exists in the current column, so the neighbour lists are emptied
                        // and the next call tries a full load again. Their Mats stay in the cache
                        // until ClearBuffer or Dispose.
                        _shared.ClearPreviousColumn();
                        _shared.ClearNextColumn();
                        return;
                    }
                }
                else
                {
                    // Disposes and removes the Mats of the column that falls out of the window,
                    // then empties its list.
                    _shared.InitializePreviousColumn();
                    // With no next column loaded, the window cannot advance. The current column is
                    // also freed, which leaves it empty so that the next call does a full reload.
                    if (_shared.IsNextColumnEmpty())
                    {
                        _shared.InitializeCurrentColumn();
                    }
                    else
                    {
                        // Order matters: current must move to previous before next overwrites
                        // current, or the old current column's names would be lost and its Mats
                        // never freed.
                        _shared.CopyCurrentToPrevious();
                        _shared.CopyNextToCurrent();
                        _shared.InitializeNextColumn();

                        // Only the new next column is read from disk; the other two columns are
                        // already cached.
                        var col = currentCol + 1;
                        if (col < numCols)
                        {
                            Parallel.For(0, numRows, po, row =>
                            {
                                var scanLocation = new ScanLocation(col, row);
                                var scanTile = _scanFile.GetScanTileAtPoint(scanLocation);
                                if (scanTile != null)
                                {
                                    var fovImageFilename = scanTile[channel.ToString()];

                                    _shared.AddNextColumn(fovImageFilename);

                                    var keyValuePair = LoadMat(fovImageFilename, shadingImage, darkImage, shadingMaxVal);
                                    if (!_shared.AddMat(keyValuePair.Key, keyValuePair.Value))
                                    {
                                        // Image already exists
                                        LogMessage("Image already pre-loaded: " + keyValuePair.Key);
                                    }
                                }
                            });
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Reads the file keeping its bit depth, so 16-bit tiles stay 16-bit. Returns the file name
        /// paired with either the raw Mat or the corrected Mat that
        /// DisplayProperties.ShadingCorrections returns.
        /// </summary>
        private KeyValuePair<string, Mat> LoadMat(
            string fname, 
            Image<Gray, ushort>? shadingImage, 
            Image<Gray, ushort>? darkImage,
            ushort shadingMaxVal
            )
        {
            Mat mat = CvInvoke.Imread(fname, ImreadModes.AnyDepth);

            // Correction needs both calibration images; with either one missing, the tile is
            // cached uncorrected.
            if (shadingImage != null && darkImage != null)
            {
                Mat croppedMat = DisplayProperties.ShadingCorrections(mat, shadingImage, darkImage, shadingMaxVal);
                return new KeyValuePair<string, Mat>(fname, croppedMat);
            }
            else
            {
                return new KeyValuePair<string, Mat>(fname, mat);
            }
        }
        /// <summary>
        /// Load tiles of a column given the 'key' channel (such as FL)
        /// </summary>
        public void LoadColumnCombinedBuffer(string keyChannel, List<string> channels, int currentCol)
        {
            // Works like LoadColumnBuffer but keeps only the current and next columns, with no
            // previous column. Each cached Mat combines all listed channels of one tile and is
            // keyed by the key channel's file name.
            int numCols = _scanFile.Cols;
            int numRows = _scanFile.Rows;
            ParallelOptions po = new ParallelOptions();
            po.MaxDegreeOfParallelism = Environment.ProcessorCount * _imgSettings.StitchingDegreeOfParallelism;

            if (currentCol >= 0 && currentCol < numCols)
            {
                // A full load covers currentCol and the one after it, clamped to the last column.
                if (_shared.IsCurrentColumnEmpty())
                {
                    var lastCol = Math.Min(currentCol + 1, numCols - 1);

                    for (var col = currentCol; col <= lastCol; col++)
                    {
                        Parallel.For(0, numRows, po, row =>
                        {
                            var scanLocation = new ScanLocation(col, row);
                            var scanTile = _scanFile.GetScanTileAtPoint(scanLocation);
                            if (scanTile != null)
                            {
                                // 'key' channel such as FL
                                var fovImageFilename = scanTile[keyChannel.ToString()];

                                // Unlike LoadColumnBuffer, the file name is recorded in a column
                                // list only after its Mat has been built, so the lists hold only
                                // names that have a cached Mat.
                                var mat = CombineChannels(scanTile, channels);
                                if (mat == null)
                                {
                                    return;
                                }

                                if (col == currentCol)
                                {
                                    _shared.AddCurrentColumn(fovImageFilename);
                                }
                                else if (col == currentCol + 1)
                                {
                                    _shared.AddNextColumn(fovImageFilename);
                                }

                                // Entries are keyed by the key channel's file name, although the
                                // Mat combines all listed channels. A tile is skipped if any
                                // channel fails to load.
                                if (!_shared.AddMat(fovImageFilename, mat))
                                {
                                    // Image already exists
                                    LogMessage("Image already pre-loaded: " + fovImageFilename);
                                }
                            }
                        });
                    }

                    // If there are no images loaded for this column, clear out the related columns as well
                    if (_shared.IsCurrentColumnEmpty())
                    {
                        _shared.ClearNextColumn();
                        return;
                    }
                }
                else
                {
                    // Frees the column that is being left behind, then makes the former next
                    // column current.
                    _shared.InitializeCurrentColumn();
                    _shared.CopyNextToCurrent();
                    // If the former next column had no tiles, loading stops; the next call finds
                    // the current column empty and does a full load.
                    if (_shared.IsCurrentColumnEmpty())
                    {
                        return;
                    }

                    // The old next list has just been copied, so the current list now tracks those
                    // Mats and a fresh next list is enough.
                    _shared.InitializeNextColumn();

                    var col = currentCol + 1;
                    if (col < numCols)
                    {
                        Parallel.For(0, numRows, po, row =>
                        {
                            var scanLocation = new ScanLocation(col, row);
                            var scanTile = _scanFile.GetScanTileAtPoint(scanLocation);
                            if (scanTile != null)
                            {
                                // key channel such as FL
                                var fovImageFilename = scanTile[keyChannel.ToString()];

                                var mat = CombineChannels(scanTile, channels);
                                if (mat == null)
                                {
                                    return;
                                }

                                _shared.AddNextColumn(fovImageFilename);

                                if (!_shared.AddMat(fovImageFilename, mat))
                                {
                                    // Image already exists
                                    LogMessage("Image already pre-loaded: " + fovImageFilename);
                                }
                            }
                        });
                    }
                }
            }
        }
        /// <summary>
        /// Opens each listed channel's file for the tile, merges them with
        /// ImageIOHelper.CombineMats, and disposes the per-channel Mats afterwards. Any exception
        /// is logged and turned into null, which makes the callers skip that tile.
        /// </summary>
        private Mat? CombineChannels(ScanTile tile, List<string> channels)
        {
            try
            {
                var mats = new List<Mat>();
                foreach (var channel in channels)
                {
                    var mat = ImageIO.OpenMat(tile[channel]);
                    mats.Add(mat);
                }

                var helper = new ImageIOHelper();
                // The inputs are disposed right after this call, so the combined Mat has to stand
                // on its own.
                var combinedMat = helper.CombineMats(mats);

                foreach (var mat in mats)
                {
                    mat.Dispose();
                }
                mats.Clear();

                return combinedMat;
            }
            catch (Exception ex)
            {
                // Only the message and stack trace are logged; the callers treat null as a tile to
                // leave out of the cache.
                LogMessage(ex.Message + ex.StackTrace);
                return null;
            }
        }
        /// <summary>
        /// True after SetCorrectionParameters is given a non-empty shading dictionary. It is false
        /// after ComputeBackground, which resets the dictionary.
        /// </summary>
        public bool hasShadingImages()
        {
            return _shadingImages.Count > 0;
        }
        /// <summary>
        /// Lookup is by the exact file name used as the cache key; for combined buffers that is the
        /// key channel's file name.
        /// </summary>
        public Mat? this[string fovImageFilename]
        {
            get
            {
                // Returns the cached Mat itself, which stays owned by the cache and is disposed
                // when its column leaves the window or the buffer is cleared. Returns null when
                // the name is not cached.
                return _shared.GetMat(fovImageFilename);
            }

            set
            {
                var mat = value;
                // A Mat stored here is kept only if the name is not already cached. It is not
                // added to any column list, so only ClearBuffer or Dispose releases it.
                _shared.AddMat(fovImageFilename, mat);
            }
        }

        /// <summary>
        /// Disposes each shading image before emptying the dictionary, because the images hold
        /// native memory that Clear alone would not release.
        /// </summary>
        private void ClearShadingImages()
        {
            if (_shadingImages != null && _shadingImages.Count > 0)
            {
                foreach (var shadingImage in _shadingImages)
                {
                    shadingImage.Value.Dispose();
                }
                _shadingImages.Clear();
            }
        }
        private void ClearDarkImages()
        {
            if (_darkImages != null && _darkImages.Count > 0)
            {
                foreach (var darkImage in _darkImages)
                {
                    darkImage.Value.Dispose();
                }
                _darkImages.Clear();
            }
        }

        private void LogMessage(string message)
        {
            _logger.LogDebug(message);
        }

        /// <summary>
        /// Stored and returned only; the loading code in this class does not apply it.
        /// </summary>
        public double RotationInDegrees
        {
            get { return _rotationAngleInDegrees; }
            set { _rotationAngleInDegrees = value; }
        }

        /// <summary>
        /// Taken live from the scan file, not cached at construction.
        /// </summary>
        public int NumFOVs
        {
            get { return _scanFile.FovCount; }
        }

        public int FOVWidth
        {
            get
            {
                return _imageWidth;
            }
        }

        public int FOVHeight
        {
            get
            {
                return _imageHeight;
            }
        }
        /// <summary>
        /// The standard dispose pattern: managed resources are released only through this path, and
        /// finalization is suppressed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Setting the flag before cleanup makes repeated calls return at once. An exception in
        /// cleanup is logged, not rethrown, so some resources may stay undisposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            if (disposing)
            {
                // Free any other managed objects here.
                _disposed = true;

                try
                {
                    _shared.ClearFovMap();

                    ClearShadingImages();
                    ClearDarkImages();
                } catch (Exception ex)
                {
                    _logger.LogDebug("Error in FovImagePreloader dispose: " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Holds the Mat cache keyed by file name, plus three lists naming the files loaded for the
        /// previous, current and next columns. The lists decide which Mats to dispose when the
        /// window shifts. Add methods take a lock so parallel row loaders can call them at the same
        /// time.
        /// </summary>
        private class Shared
        {
            public void AddCurrentColumn(string key)
            {
                lock(this)
                {
                    _currentColumnImages.Add(key);
                }
            }

            public void AddPreviousColumn(string key)
            {
                lock (this)
                {
                    _previousColumnImages.Add(key);
                }
            }

            public void AddNextColumn(string key)
            {
                lock (this)
                {
                    _nextColumnImages.Add(key);
                }
            }

            /// <summary>
            /// Returns false and leaves the cache unchanged when the key is already present; the
            /// caller's Mat is then not stored.
            /// </summary>
            public bool AddMat(string key, Mat mat)
            {
                lock (this)
                {
                    if (!_fovImageMap.ContainsKey(key))
                    {
                        _fovImageMap.Add(key, mat);
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }

            public Mat? GetMat(string key)
            {
                lock (this)
                {
                    if (_fovImageMap.ContainsKey(key))
                    {
                        return _fovImageMap[key];
                    }
                    else
                    {
                        return null;
                    }
                }
            }

            /// <summary>
            /// Each step takes the lock separately, so the lists and the map are not cleared as one
            /// atomic operation.
            /// </summary>
            public void Clear()
            {
                ClearCurrentColumn();
                ClearPreviousColumn();
                ClearNextColumn();
                ClearFovMap();
            }

            /// <summary>
            /// Disposes every cached Mat before removing them, since removal alone would not free
            /// their native memory.
            /// </summary>
            public void ClearFovMap()
            {
                lock (this)
                {
                    if (_fovImageMap.Count > 0)
                    {
                        foreach (var img in _fovImageMap)
                        {
                            img.Value.Dispose();
                        }
                        _fovImageMap.Clear();
                    }
                }
            }

            public void ClearPreviousColumn()
            {
                lock(this)
                {
                    _previousColumnImages.Clear();
                }
            }

            public void ClearCurrentColumn()
            {
                lock(this)
                {
                    _currentColumnImages.Clear();
                }
            }

            public void ClearNextColumn()
            {
                lock(this)
                {
                    _nextColumnImages.Clear();
                }
            }

            /// <summary>
            /// Reads the count without the lock; in this class it is called only outside the
            /// parallel loops.
            /// </summary>
            public bool IsCurrentColumnEmpty()
            {
                return _currentColumnImages.Count == 0;
            }

            public bool IsNextColumnEmpty()
            {
                return _nextColumnImages.Count == 0;
            }

            /// <summary>
            /// Disposes and removes each Mat named in the previous column, then empties the list.
            /// It runs without the lock and is called only between parallel loads.
            /// </summary>
            public void InitializePreviousColumn()
            {
                if (_fovImageMap.Count > 0)
                {
                    if (_previousColumnImages.Count > 0)
                    {
                        foreach (var fovImageName in _previousColumnImages)
                        {
                            _fovImageMap[fovImageName].Dispose();
                            _fovImageMap.Remove(fovImageName);
                        }
                    }
                }
                _previousColumnImages.Clear();
            }

            /// <summary>
            /// Frees the current column the same way. LoadColumnBuffer uses it when the window
            /// cannot advance, and LoadColumnCombinedBuffer uses it before moving next into
            /// current.
            /// </summary>
            public void InitializeCurrentColumn()
            {
                if (_fovImageMap.Count > 0)
                {
                    if (_currentColumnImages.Count > 0)
                    {
                        foreach (var fovImageName in _currentColumnImages)
                        {
                            _fovImageMap[fovImageName].Dispose();
                            _fovImageMap.Remove(fovImageName);
                        }
                    }
                }
                _currentColumnImages.Clear();
            }

            /// <summary>
            /// Replaces the list without disposing anything; the Mats it named are expected to be
            /// tracked by the current list after CopyNextToCurrent.
            /// </summary>
            public void InitializeNextColumn()
            {
                _nextColumnImages = new List<string>();
            }

            /// <summary>
            /// Copies the list so that later changes to the next list do not alter the current one.
            /// </summary>
            public void CopyNextToCurrent()
            {
                _currentColumnImages = new List<string>(_nextColumnImages);
            }

            public void CopyCurrentToPrevious()
            {
                _previousColumnImages = new List<string>(_currentColumnImages);
            }

            private List<string> _currentColumnImages = new List<string>();
            private List<string> _previousColumnImages = new List<string>();
            private List<string> _nextColumnImages = new List<string>();
            /// <summary>
            /// Keyed by file path; each Mat here is owned by the cache and disposed by ClearFovMap
            /// or the Initialize methods.
            /// </summary>
            private Dictionary<string, Mat> _fovImageMap = new Dictionary<string, Mat>();
        }
    }
}
