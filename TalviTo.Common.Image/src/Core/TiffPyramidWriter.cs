using BitMiracle.LibTiff.Classic;
using NetVips;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace TalviTo.Common.Image.Core
{
    /// <summary>
    /// Rewrites a tiled TIFF as an LZW-compressed, tiled, BigTIFF pyramid using NetVips.
    /// </summary>
    public class TiffPyramidWriter
    {
        /// <summary>
        /// Create in image pyramid in the background and does not wait for the computation to finish before the function returns.
        /// </summary>
        /// <param name="source"> TIFF file whose pyramid will be written to disk. </param>
        /// <returns> A Task that represents the computation that is executed in the background.It can be monitored to know when is computation complete. </returns>
        public static Task CreatePyramidAsync(string source, string output = "")
        {
            // Any exception is not thrown here. It shows up in the returned Task.
            return Task.Run(() =>
            {
                var tiffWriter = new TiffPyramidWriter(source);
                tiffWriter.CreatePyramid(output);
            });
        }

        /// <summary>
        /// Constructor that checks and populates the required tiff tags.
        /// </summary>
        /// <param name="tiffFilename"> TIFF file whose pyramid will be written to disk. </param>
        public TiffPyramidWriter(string tiffFilename)
        {
            _filename = tiffFilename;

            using (var input = Tiff.Open(_filename, "r"))
            {
                // Missing tags default to 0. A tile width of 0 becomes 1 through TileSize.
                _commonTags.tileWidth = input.GetField(TiffTag.TILEWIDTH)?[0].ToInt() ?? 0;
                _commonTags.bitsPerSample = input.GetField(TiffTag.BITSPERSAMPLE)?[0].ToInt() ?? 0;
                _commonTags.samplesPerPixel = input.GetField(TiffTag.SAMPLESPERPIXEL)?[0].ToInt() ?? 0;
                _commonTags.resolutionUnit = (ResUnit)input.GetFieldDefaulted(TiffTag.RESOLUTIONUNIT).First().ToInt();
                _commonTags.compression = (Compression)input.GetField(TiffTag.COMPRESSION)?[0].ToInt();
                _commonTags.fillOrder = (FillOrder)(input.GetField(TiffTag.FILLORDER)?[0].ToInt() ?? 0);
                _commonTags.photometric = (Photometric)(input.GetField(TiffTag.PHOTOMETRIC)?[0].ToInt() ?? 0);

                var tags = new TiffTags();
                tags.width = input.GetField(TiffTag.IMAGEWIDTH)[0].ToInt();
                tags.height = input.GetField(TiffTag.IMAGELENGTH)[0].ToInt();
                tags.xResolution = input.GetField(TiffTag.XRESOLUTION)[0].ToDouble();
                tags.yResolution = input.GetField(TiffTag.YRESOLUTION)[0].ToDouble();

                // Levels stop once a tile count is odd or zero. Only the first level's resolution
                // is used when saving.
                _levelTags = EnumerateLevelTags(tags);
            }
        }

        /// <summary>
        /// Drives the creation of the image pyramid.
        /// </summary>
        /// <param name="output"> Output tiff filename. </param>
        public void CreatePyramid(string output = "")
        {
            var inFile = _filename;

            // With no output path, the source is renamed to a temporary file and the pyramid
            // replaces it under the original name.
            if (string.IsNullOrWhiteSpace(output))
            {
                inFile = Path.Combine(Path.GetDirectoryName(_filename), $"{Guid.NewGuid().ToString()}.tiff");
                File.Move(_filename, inFile);
                output = _filename;
            }

            // NetVips takes the resolution in pixels per millimetre.
            var millimetresPerUnit = _commonTags.resolutionUnit == ResUnit.INCH ? 25.4 : 10;

            try
            {
                using (var image = NetVips.Image.NewFromFile(inFile))
                {
                    // Tile height is set equal to the width, so tiles are square.
                    image.Tiffsave(output,
                        Enums.ForeignTiffCompression.Lzw,
                        pyramid: true,
                        tile: true,
                        tileWidth: _commonTags.tileWidth,
                        tileHeight: _commonTags.tileWidth,
                        miniswhite: false,
                        bigtiff: true,
                        resunit: Enums.ForeignTiffResunit.Cm,
                        xres: _levelTags[0].xResolution / millimetresPerUnit,
                        yres: _levelTags[0].yResolution / millimetresPerUnit);
                }
            }
            catch
            {
                // A failed save without an output path puts the source back under its own name.
                if (inFile != _filename)
                {
                    File.Delete(_filename);
                    File.Move(inFile, _filename);
                }
                throw;
            }
            // Deleting the temporary or input file is best effort. A failure leaves the file in
            // place without an error.
            try
            {
                // With an explicit output path, inFile is the original source, so the source gets
                // deleted.
                File.Delete(inFile);
            }
            catch { }
        }

        #region Private

        private struct CommonTiffTags
        {
            public int tileWidth;
            public int bitsPerSample;
            public int samplesPerPixel;
            public ResUnit resolutionUnit;
            public Compression compression;
            public FillOrder fillOrder;
            public Photometric photometric;
        }

        private struct TiffTags
        {
            public int width;
            public int height;
            public double xResolution;
            public double yResolution;
        }

        /// <summary>
        /// Calculates per level tiff tags for image pyramids.
        /// </summary>
        /// <param name="tags"> Common and per level tags. </param>
        /// <returns> List of <see cref="TiffTags"/>. </returns>
        private List<TiffTags> EnumerateLevelTags(TiffTags tags)
        {
            var result = new List<TiffTags>();
            result.Add(tags);

            var index = 0;

            while (true)
            {
                // Struct copy, so changing nextTags does not alter the previous level already in
                // the list.
                var nextTags = result[index];

                var columns = nextTags.width / TileSize;
                var rows = nextTags.height / TileSize;

                // Stops at the first level with an odd or no tile count. The last entry is always
                // the first size that cannot be halved evenly.
                if (columns % 2 == 1 || rows % 2 == 1 || columns == 0 || rows == 0)
                {
                    break;
                }

                nextTags.width /= 2;
                nextTags.height /= 2;
                nextTags.xResolution /= 2;
                nextTags.yResolution /= 2;

                result.Add(nextTags);

                index++;
            }

            return result;
        }

        /// <summary>
        /// Retrieves tile width from the set of tiff tags.
        /// </summary>
        private int TileSize => _commonTags.tileWidth == 0 ? 1 : _commonTags.tileWidth;

        private readonly string _filename;
        private readonly List<TiffTags> _levelTags;
        private readonly CommonTiffTags _commonTags;

        #endregion
    }
}
