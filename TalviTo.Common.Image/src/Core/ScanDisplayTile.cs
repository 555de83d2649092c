using System.Drawing;
using System.Drawing.Drawing2D;
using Emgu.CV;
using Emgu.CV.CvEnum;
using Emgu.CV.Structure;
using Emgu.CV.Util;
using Microsoft.Extensions.Logging;
using TalviTo.Common.Image.Alignment;
using TalviTo.Common.Image.Data.Enums;
using TalviTo.Common.Image.Processing;

namespace TalviTo.Common.Image.Core
{
    /// <summary>
    /// Handles fetching and manipulating image tiles for Scan data.
    /// Processes the requested region by loading, aligning, and blending 
    /// multiple channels into a final composite image tile.
    /// 
    /// 1. Gets the corresponding section of each channel image from the Scan-Aligned.tif file.
    /// 2. Converts each to 8-bit single channel
    /// 3. Colorizes each using either the color map provided or (for brightfield) merging the three channels.
    /// 4. Blends all images.
    /// 5. Encodes result to jpeg or png.
    /// </summary>
    public class ScanDisplayTile : AbstractDisplayTile, IDisposable
    {
        private string[] _layerImagePaths = default!;
        private Channel[]? _layerImageChannels = default!;
        private Range<int>[]? _imageMinMax = default!;
        private Mat?[]? _imageColorMaps = default!;
        private bool[] _isBrightField = default!;
        private DisplayProperties? _displayProperties;
        private BrightField? _brightField; 
        private AlignmentGrid? _alignmentGrid;
        private Matrix? _affineTransform;
        private HierarchicalGridTransformation? _hierarchicalGridTransform;
        private int _alignmentLevel;
        private int _numLevels;
        private ThreadLocalDisposable<AlignedFileHandle>[] _alignedFileHandles = default!; // One per channel, **DO NOT LOCK** - Each thread gets its own instance
        private bool _disposed;
        private ILogger _logger;

        /// <summary>
        /// Initializes an instance of the <see cref="ScanDisplayTile"/> class.
        /// </summary>
        /// <param name="logger">Logger instance.</param>
        /// <param name="LayerImagePaths">List of image file paths, one per layer to be blended.</param>
        /// <param name="LayerChannels">List of channels corresponding to their layer image.</param>
        /// <param name="ImageMinMax">Array of minimum and maximum values for the image.</param>
        /// <param name="ImageColorMaps">Array of color maps used for image rendering.</param>
        /// <param name="brightfield">Brightfield properties if brightfield is used.</param>
        /// <param name="displayProperties">The display properties.</param>
        /// <param name="alignmentGrid">The alignment grid.</param>
        /// <param name="affineTransform">The affine transformation matrix.</param>
        /// <param name="hierarchicalGridTransform">The hierarchical grid transformation matrix.</param>
        /// <param name="advancedAlignmentLevel">The advanced alignment level.</param>
        /// <param name="tileSize">Size of the tile in pixels (defaults to 256).</param> 
        public ScanDisplayTile(
            ILogger logger,
            string[] LayerImagePaths,
            Channel[] LayerChannels,
            Range<int>[] ImageMinMax,
            Mat?[] ImageColorMaps,
            BrightField? brightfield,
            DisplayProperties? displayProperties,
            AlignmentGrid? alignmentGrid,
            Matrix? affineTransform,
            HierarchicalGridTransformation? hierarchicalGridTransform,
            int advancedAlignmentLevel,
            int tileSize = 256
        )
        {
            // Every per-channel array is indexed by layer position, so all arrays are expected to
            // be the same length as the paths.
            if (LayerImagePaths == null || LayerImagePaths.Length == 0)
            {
                throw new Exception("At least one layer image is required.");
            }

            _logger = logger;
            _layerImagePaths = LayerImagePaths;
            _layerImageChannels = LayerChannels;
            _imageMinMax = ImageMinMax;
            _imageColorMaps = ImageColorMaps;
            _displayProperties = displayProperties;
            _brightField = brightfield;
            _alignmentGrid = alignmentGrid;
            // A layer with no colour map is treated as brightfield; every other per-layer step
            // relies on this flag.
            _isBrightField = ImageColorMaps.Select(cm => cm == null).ToArray();
            _affineTransform = affineTransform;
            _hierarchicalGridTransform = hierarchicalGridTransform;
            _alignmentLevel = advancedAlignmentLevel;

            // Initialize one AlignedFileHandle per channel
            CacheAlignedFileHandles();

            // Set the tile size for building the rectangle
            TileSize = tileSize;
        }

        /// <summary>
        /// Initializes one AlignedFileHandle per channel for caching handles.
        /// Called during constructor to set up cached handles for faster access.
        /// This method creates one handle per channel for all channels in the scan.
        /// </summary>
        private void CacheAlignedFileHandles()
        {
            var channelIndices = Enumerable.Range(0, _layerImagePaths.Count()).ToArray();
            // Handles are created lazily per thread and per channel, so parallel channel loads
            // never share a file handle and need no locking.
            _alignedFileHandles = channelIndices.Select(ch => new ThreadLocalDisposable<AlignedFileHandle>(() =>
            {
                string channelImagePath = _layerImagePaths[ch];
                // Each thread's handle gets its own copy of the affine matrix, and that copy is
                // disposed once the handle is built; the grid and hierarchical transform are
                // passed through shared, not copied.
                var affineTransformClone = _affineTransform?.Clone() ?? new Matrix();
                var alignmentGridClone = _alignmentGrid;
                var hierarchicalGridTransformClone = _hierarchicalGridTransform;

                var scanAlignedImageFile = new AlignedFileHandle(
                    channelImagePath,
                    alignmentGridClone!,
                    affineTransformClone,
                    hierarchicalGridTransformClone,
                    _alignmentLevel);

                affineTransformClone.Dispose();                
                return scanAlignedImageFile;
            })).ToArray();
        }


        /// <inheritdoc/>
        public override TileOutputFormat DefaultOutputFormat => TileOutputFormat.JPEG;


        /// <inheritdoc/>
        public override int NumLevels
        {
            get
            {
                 // The level count is read once from the first channel's handle on the calling
                 // thread and cached; a value of 0 means not yet known and is retried on the next
                 // read.
                 if (_numLevels == 0)
                 {
                     var firstLocalHandle = _alignedFileHandles.FirstOrDefault();

                     if (firstLocalHandle?.Value != null && firstLocalHandle.IsValid)
                     {

                         _numLevels = firstLocalHandle.Value.GetNumLevels();
                     }
                 }

                 return _numLevels;
            }
            set 
            {
                _numLevels = value;
            }
        }

        /// <inheritdoc/>
        public override async Task<byte[]> GetDisplayImageAsync(Rectangle r, int z, TileOutputFormat? outputFormat = null, int quality = 75)
        {
            if (r.IsEmpty)
            {
                throw new ArgumentException("Rectangle argument r must be supplied", nameof(r));
            }

            var tileFormat = outputFormat ?? DefaultOutputFormat;
            byte[]? resultBytes = null;

            // Query all channel images for Rectangle r asynchronously
            var channelImagesNu1c = await LoadRawChannelImagesAsync(r, z);

            // If any channel failed to load, no image is built and the method returns null rather
            // than a byte array.
            if (channelImagesNu1c.All(ci => ci != null))
            {
                // Convert all channel images to 8-bit single channel asynchronously
                var channelImages8u1c = await ConvertTo8BitImagesAsync(channelImagesNu1c);

                // Colorize each to create a single 8-bit 3 channel image asynchronously
                var channelImages8u3c = await ColorizeImagesAsync(channelImages8u1c);

                // Blend all images
                using (var tileImage = BlendImages(channelImages8u3c))
                {
                    if (tileFormat == TileOutputFormat.RAW) // Return as raw bytes
                    {
                        // RAW returns the blended pixels as stored in the Bgr image, without
                        // encoding.
                        resultBytes = tileImage!.Bytes;
                    }
                    else // Encode to jpeg or png
                    {
                        using var bitmap = tileImage!.ToBitmap();

                        resultBytes = AbstractDisplayTile.Encode(_logger, tileFormat, bitmap, quality);
                    }
                }

                // Dispose all images
                for (int i = 0; i < channelImages8u1c.Count; i++)
                {
                    try
                    {
                        channelImages8u1c[i].Dispose();
                    }
                    catch (Exception ex)
                    { _logger.LogError(ex, $"Error disposing channelImages8u1c at index {i}"); }
                }
                // The single-brightfield result reuses a converted 8-bit image, so that Mat is
                // disposed by both loops.
                for (int i = 0; i < channelImages8u3c.Count; i++)
                {
                    try
                    { 
                        channelImages8u3c[i].Item1.Dispose(); 
                    }
                    catch (Exception ex) 
                    { _logger.LogError(ex, $"Error disposing channelImages8u3c at index {i}"); }
                }
            }

            // Raw images are always disposed, including when some loads failed. An 8-bit image
            // returned as-is by the conversion step is the same object as its raw image, so it is
            // disposed twice.
            for (int i = 0; i < channelImagesNu1c.Count; i++)
            {
                try
                {
                    channelImagesNu1c[i]?.Dispose();
                }
                catch (Exception ex)
                { _logger.LogError(ex, $"Error disposing channelImagesNu1c at index {i}"); }
            }

            return resultBytes!;
        }

        /// <summary>
        /// Loads raw (untouched) images for all channels asynchronously.
        /// </summary>
        /// <param name="tileRect">A rectangle representing the full tile including any margin.</param>
        /// <returns>List of loaded images, with null for any channel that could not be loaded.</returns>
        private async Task<List<Mat>> LoadRawChannelImagesAsync(Rectangle tileRect, int z)
        {
            var channelIndices = Enumerable.Range(0, _layerImagePaths.Length).ToList();
            var loadTasks = channelIndices.Select(ch => Task.Run(() => LoadRawChannelImageAsync(tileRect, ch, z)));
            var results = await Task.WhenAll(loadTasks);
            return results.ToList()!;
        }

        /// <summary>
        /// Loads the raw (untouched) image for the specified channel asynchronously, useful before
        /// doing any work that would modify the image..
        /// </summary>
        /// <param name="tileRect">A rectangle representing the full tile including any margin.</param>
        /// <param name="channelIdx">The ScanChannel index of the requested channel to be loaded.</param>
        /// <param name="z">Zoom level (0 = lowest resolution, NumLevels-1 = highest resolution).</param>
        /// <returns>The image read, or null if unable to load.</returns>
        private Mat? LoadRawChannelImageAsync(Rectangle tileRect, int channelIdx, int? z = null)
        {
            Mat? channelImage1u1c = null;

            // Validate AlignedFileHandle using LocalDisposable<T>
            if (_alignedFileHandles[channelIdx] == null || !_alignedFileHandles[channelIdx].IsValid)
            {
                throw new InvalidOperationException($"Invalid Scan AlignedFileHandle: Channel {channelIdx} is null or disposed.");
            }

            if (_alignedFileHandles[channelIdx].Value == null)
            {
                throw new InvalidOperationException($"Invalid Scan AlignedFileHandle: Channel value of {channelIdx} is null.");
            }

            try
            {
                Size tileSize = new Size(tileRect.Width, tileRect.Height);

                // Get AlignedFileHandle from LocalDisposable wrapper
                var alignedFileHandle = _alignedFileHandles[channelIdx].Value;

                // Calculate the zoom level for getting the subimage from the handle
                int z_subimage = 0;

                if (z != null)
                {
                    // Callers count zoom up from 0 at lowest resolution, while the handle's
                    // sub-image levels run the other way, so the level is flipped and clamped at
                    // 0. Example: 8 levels and z = 3 gives sub-image level 5; z = 10 gives 0.
                    z_subimage = Math.Max(alignedFileHandle.GetNumLevels() - z.Value, 0);
                }

                // Get the subimage with IDispose handle (handle stays alive while Image is in use)
                channelImage1u1c = alignedFileHandle.GetSubImage(tileRect, z_subimage);

                // Pad to full size if necessary (for edge tiles)
                if (channelImage1u1c != null && channelImage1u1c.Size != tileSize)
                {
                    Mat paddedImage = new Mat(tileSize, channelImage1u1c.Depth, channelImage1u1c.NumberOfChannels);
                    // Edge tiles are padded on the bottom and right only, with white for
                    // brightfield so the padding matches the background and black for fluorescence
                    // so it adds nothing when blended.
                    double padValue = _isBrightField[channelIdx] ? 255.0 : 0.0;

                    CvInvoke.CopyMakeBorder(
                        channelImage1u1c,
                        paddedImage,
                        0,
                        tileSize.Height - channelImage1u1c.Height,
                        0,
                        tileSize.Width - channelImage1u1c.Width,
                        BorderType.Constant,
                        new MCvScalar(padValue)
                    );

                    channelImage1u1c = paddedImage;
                }
            }
            catch (Exception ex) //Can happen if file deleted out from under us while generating tiles
            {
                // A failed read is logged and the channel yields null, which makes the whole tile
                // return null.
                _logger.LogError(ex, ex.Message);
            }

            return channelImage1u1c;
        }

        /// <summary>
        /// Converts the provided list of images to 8-bit images asynchronously.
        /// </summary>
        /// <param name="channelImagesMuNc">The List of images, may be any bit-depth or number of channels.</param>
        /// <returns>List of requested converted images.</returns>
        private async Task<List<Mat>> ConvertTo8BitImagesAsync(List<Mat> channelImagesMuNc)
        {
            var channelIndices = Enumerable.Range(0, channelImagesMuNc.Count).ToList();
            var convertTasks = channelIndices.Select(ch =>
            {
                var channelImageMuNc = channelImagesMuNc[ch];
                // Images that are already 8-bit skip scaling and colour mapping by range and are
                // passed through unchanged.
                if (channelImageMuNc.Depth == DepthType.Cv8U)
                {
                    // Already 8-bit, return as-is
                    return Task.FromResult(channelImageMuNc);
                }

                return Task.Run(() =>
                {
                    double a = 1.0;
                    double b = 0.0;
                    Mat ci_con = new Mat(channelImageMuNc.Size, DepthType.Cv8U, 1);

                    // When the brightfield flags do not line up one-to-one with the loaded images,
                    // every channel falls back to the first flag and the first gamma entry.
                    int idx2u = (_isBrightField.Count() == channelImagesMuNc.Count()) ? ch : 0;
                    if (_isBrightField[idx2u])
                    {
                        // Brightfield channels bypass the min/max scaling and are mapped through
                        // the display gamma instead, after reading the pixels as 16-bit grey.
                        ci_con = _displayProperties!.AdjustGamma(channelImageMuNc.ToImage<Gray, UInt16>(), idx2u);
                    }
                    else
                    {
                        // Each non-brightfield channel's Minimum maps to 0 and Maximum to 254 when
                        // it is the only layer; with two or more layers the gain is halved so
                        // Maximum maps to 127, keeping a sum of two channels within 254. Example:
                        // range 100..1100 with three layers gives a = 0.5 * 254 / 1000 = 0.127 and
                        // b = -12.7, so 1100 becomes 127. A zero-width range divides by zero here.
                        a = 1.0 / Math.Min(2.0, channelImagesMuNc.Count()) * 254 / (_imageMinMax![ch].Maximum - _imageMinMax[ch].Minimum);
                        b = -_imageMinMax[ch].Minimum * a;

                        channelImageMuNc.ConvertTo(ci_con, DepthType.Cv8U, a, b);
                    }

                    return ci_con;
                });
            });
            return (await Task.WhenAll(convertTasks))!.ToList();
        }

        /// <summary>
        /// Colorizes the provided images asynchronously.
        /// </summary>
        /// <param name="channelImages8uMc">The Lists of 8-bit images to colorize, may be 1 or more channels.</param>
        /// <returns>List of requested colorized images.</returns>
        private async Task<List<Tuple<Mat,bool>>> ColorizeImagesAsync(List<Mat> channelImages8uMc)
        {
            var colorizationTasks = new List<Task<Tuple<Mat,bool>?>>();

            // Handle brightfield: merge three channels into RGB (R: DAPI, G: Cy3, B: Cy5) if all three channels are BF
            var brightfieldColorTask = Task.Run<Tuple<Mat,bool>?>(() =>
            {
                // Brightfield is merged only when exactly one or exactly three layers are flagged;
                // any other count yields no brightfield image, and those layers are dropped from
                // the blend.
                int brightfieldChannelCount = _isBrightField.Count(bf => bf == true);
                if (brightfieldChannelCount == 3)
                {
                    // With three brightfield layers the channels must include DAPI, Cy3 and Cy5,
                    // or IndexOf returns -1 and indexing fails. The blend is a Bgr image, so Cy5
                    // is merged first (blue), Cy3 second and DAPI third (red).
                    int r = Array.IndexOf(_layerImageChannels!, Channel.DAPI);
                    int g = Array.IndexOf(_layerImageChannels!, Channel.Cy3);
                    int b = Array.IndexOf(_layerImageChannels!, Channel.Cy5);

                    var channelImage8u3c = new Mat(channelImages8uMc[r].Size, DepthType.Cv8U, 3);
                    using (var vector = new VectorOfMat(channelImages8uMc[b], channelImages8uMc[g], channelImages8uMc[r]))
                    {
                        CvInvoke.Merge(vector, channelImage8u3c);
                    }

                    return Tuple.Create(channelImage8u3c, true);
                }
                else if (brightfieldChannelCount == 1)
                {
                    int channelIdx = Array.IndexOf(_isBrightField, true);
                    // Converts the single brightfield image in place, so the converted list entry
                    // is changed too. The input must already have three channels for this
                    // conversion.
                    CvInvoke.CvtColor(channelImages8uMc[channelIdx], channelImages8uMc[channelIdx], ColorConversion.Bgr2Rgb);
                    return Tuple.Create(channelImages8uMc[channelIdx], true);
                }

                return null;
            });

            var channelIndices = Enumerable.Range(0, channelImages8uMc.Count).ToList();
            var otherColorTasks = channelIndices.Select(ch =>
            {
                if (!_isBrightField[ch])
                {
                    return Task.Run<Tuple<Mat,bool>?>(() =>  
                    { 
                        // Pseudo-colorize each channel image
                        var channelImage8u = channelImages8uMc[ch];
                        var colorMap = _imageColorMaps![ch];    
                        var channelImage8u3c = new Mat(channelImage8u.Size, DepthType.Cv8U, 3);
                        // The grey image is copied into all three planes so the lookup table can
                        // give each plane its own colour.
                        using (var vector = new VectorOfMat(channelImage8u, channelImage8u, channelImage8u))
                        {
                            CvInvoke.Merge(vector, channelImage8u3c);
                            CvInvoke.LUT(channelImage8u3c, colorMap!, channelImage8u3c);
                        }
                        return Tuple.Create(channelImage8u3c, false);
                    });
                }
                return Task.FromResult<Tuple<Mat,bool>?>(null);
            });

            colorizationTasks.AddRange(otherColorTasks);
            // The brightfield result is added last, after all fluorescence results; nulls for
            // brightfield slots and for a missing merge are filtered out, so result order no
            // longer matches channel order.
            colorizationTasks.Add(brightfieldColorTask);

            var results = await Task.WhenAll(colorizationTasks);
            return results.Where(res => res != null).ToList()!;
        }

        /// <summary>
        /// Blends all the images using Add if more than one image is present.
        /// </summary>
        /// <param name="colorImages8u3c">The images to blend.</param>
        /// <returns>The resulting blended image.</returns>
        private Image<Bgr, byte>? BlendImages(List<Tuple<Mat, bool>> colorImages8u3c)
        {
            // An empty list returns null, and the caller's use of the result would then fail.
            if (colorImages8u3c.Count == 0) return null;

            // === Blend brightfield images ===
            var bfImages = colorImages8u3c.Where(ci => ci.Item2).Select(ci => ci.Item1);
            Mat? bfBlended = bfImages.FirstOrDefault();

            // Adds into the first image in place, saturating at 255; the first Mat in each group
            // doubles as the accumulator and is changed.
            foreach (var img in bfImages.Skip(1))
                CvInvoke.Add(img, bfBlended, bfBlended);

            // === Blend fluorescence images ===
            var flImages = colorImages8u3c.Where(ci => !ci.Item2).Select(ci => ci.Item1);
            Mat? flBlended = flImages.FirstOrDefault();

            foreach (var img in flImages.Skip(1))
                CvInvoke.Add(img, flBlended, flBlended);

            // === Combine both blended results if needed ===
            if (bfBlended != null && flBlended != null)
            {
                var finalComposite = new Mat(colorImages8u3c.First().Item1.Size, DepthType.Cv8U, 3);
                // Brightfield and fluorescence each contribute half, so neither group can saturate
                // the other. Example: 200 and 100 give 150.
                CvInvoke.AddWeighted(bfBlended, 0.5, flBlended, 0.5, 0.0, finalComposite);
                return finalComposite.ToImage<Bgr, byte>();
            }

            // === Fall back to whichever exists ===
            if (bfBlended != null) return bfBlended.ToImage<Bgr, byte>();
            if (flBlended != null) return flBlended.ToImage<Bgr, byte>();

            return null;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_disposed) return;

            if (disposing)
            {
                // Marked disposed before releasing anything, so a second call returns at once even
                // if a release step throws.
                _disposed = true;

                // Dispose per-channel AlignedFileHandles
                for (int i = 0; i < _alignedFileHandles.Length; i++)
                {
                    try
                    {
                        // Each release is wrapped so one failure is logged and the remaining
                        // resources are still released.
                        if (_alignedFileHandles[i] is { IsValid: true })
                        {
                            _alignedFileHandles[i].Dispose();
                        }
                    }
                    catch (Exception ex)
                    {
                        _logger.LogError(ex, $"Error disposing aligned file handle at index {i}");
                    }
                }

                // Dispose AlignmentGrid
                try
                {
                    // The grid, matrix and hierarchical transform handed in to the constructor are
                    // disposed here, so callers must not keep using them afterwards.
                    _alignmentGrid?.Dispose();
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, "Error disposing alignment grid:");
                }
                finally
                {
                    _alignmentGrid = null;
                }

                // Dispose AffineTransform
                try
                {
                    _affineTransform?.Dispose();
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, "Error disposing affine transform");
                }
                finally
                {
                    _affineTransform = null;
                }

                // Dispose HierarchicalGridTransform
                try
                {
                    _hierarchicalGridTransform?.Dispose();
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, "Error disposing hierarchical grid transform");
                }
                finally
                {
                    _hierarchicalGridTransform = null;
                }
            }
        }

        public override void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
