/*
 * Converts and extends tiled TIFF images with LibTiff, using Emgu CV matrices to move and resample
 * pixel data. TiledTiffToStripedTiff reassembles each row of tiles into one strip for a striped
 * copy. BuildPyramid repeatedly halves a tiled TIFF into a temporary file through
 * buildPyramidLayer and CopyTile, then appends that level to the original file through
 * copyPyramidLayer. The field _currentStep carries the current stage name from BuildPyramid into
 * the Progress events raised by the private helpers. Static helpers turn a micron-per-pixel scale
 * into a TIFF resolution and join single-page TIFFs into one multipage file.
 */
using BitMiracle.LibTiff.Classic;
using Emgu.CV;
using Emgu.CV.CvEnum;
using Emgu.CV.Structure;
using Emgu.CV.Util;
using Emgu.CV.Features2D;
using Microsoft.Extensions.Logging;
using NetVips;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.IO;
using System.Runtime.InteropServices;

namespace TalviTo.Common.Image.Core
{
    /// <summary>
    /// Instance methods share _currentStep and the Progress event, so one instance should run one
    /// conversion at a time.
    /// </summary>
    public class TiffConverter
    {
        #region Private Variables
        /// <summary>
        /// Set by BuildPyramid before each stage and read by copyPyramidLayer and buildPyramidLayer
        /// as the progress message.
        /// </summary>
        private string _currentStep;
        #endregion

        /// <summary>
        /// Public and writable, so changing it alters the default that CalculateScaleResolution
        /// uses when it is given 0 microns per pixel.
        /// </summary>
        public static double MicronsPerPixel = 0.325;
        /// <summary>
        /// Used with MicronsPerInch to turn microns per pixel into pixels per centimetre or pixels
        /// per inch.
        /// </summary>
        public static int MicronsPerCm = 10000;
        public static int MicronsPerInch = 25400;

        #region Public Events

        /// <summary>
        /// Raised synchronously on the calling thread by progressChanged, with done and total tile
        /// counts.
        /// </summary>
        public event ProgressEventHandler Progress;

        #endregion

        #region Public Methods

        /// <summary>
        /// Converts a Tiled Tiff (such as created by the GigaPixelSubsystem) to a Striped Tiff suitable for consumption by the ImageViewer
        /// </summary>
        /// <param name="TiledTiffPath">Tiled tiff filename</param>
        /// <param name="OutputPath">Resulting striped tiff filename</param>
        /// <param name="logger">Logger</param>
        public void TiledTiffToStripedTiff(string Channel, string TiledTiffPath, string OutputPath, ILogger logger)
        {
            // Any failure is logged and rethrown unchanged, so callers still see the original
            // exception.
            try
            {
                // The using blocks close both files even when an exception leaves the method.
                using (Tiff tinput = Tiff.Open(TiledTiffPath, "r"))
                {
                    // A null check inside the using works because a using statement accepts a null
                    // resource and skips disposing it.
                    if (tinput == null) throw new Exception("Input tiff could not be opened.");
                    if (!tinput.IsTiled()) throw new Exception("Input tiff is not a tiled tiff.");

                    // Mode "w" creates or truncates OutputPath, so an existing file there is
                    // replaced.
                    using (Tiff tempLayer = Tiff.Open(OutputPath, "w"))
                    {
                        // Only the first image directory is converted; any later pages or pyramid
                        // levels are ignored.
                        tinput.SetDirectory(0);

                        //Copy all tags of tinput to tiffLayer, except RowsPerStrip and tile information
                        for (ushort i = 0; i < 65535; i++)
                        {
                            // Every tag number from 0 to 65534 is tried, so private and unnamed
                            // tags are copied as well as the standard ones.
                            var tag = (TiffTag)i;

                            //Skip any flagged as TILE
                            var fieldValues = tinput.GetField(tag);
                            // Names with "TILE" in them, such as TILEWIDTH, TILELENGTH,
                            // TILEOFFSETS and TILEBYTECOUNTS, are left out so the output is laid
                            // out in strips.
                            if (fieldValues != null && !tag.ToString().Contains("TILE"))
                                tempLayer.GetTagMethods().SetField(tempLayer, tag, fieldValues);
                        }

                        // Each strip is exactly one tile tall, so stripHeight is the tile length
                        // and the output gets one strip per tile row.
                        int numberOfTiles = tinput.NumberOfTiles();
                        int stripHeight = tinput.GetField(TiffTag.TILELENGTH)[0].ToInt();
                        int tileWidth = tinput.GetField(TiffTag.TILEWIDTH)[0].ToInt();
                        tempLayer.SetField(TiffTag.ROWSPERSTRIP, stripHeight);
                        int width = tinput.GetField(TiffTag.IMAGEWIDTH)[0].ToInt();
                        // Integer division gives 2 bytes per sample for 16-bit data, which matches
                        // the 16-bit single-channel matrices used below.
                        int bytesPerSample = tinput.GetField(TiffTag.BITSPERSAMPLE)[0].ToInt() / 8;
                        // Rounded up to count a partial tile column. For example, a width of
                        // 1000 with 256-wide tiles gives 4 tiles per strip.
                        int numTilesPerStrip = (width + tileWidth - 1) / tileWidth;
                        // Strip count comes from the tile count, so a partial tile row is a
                        // strip as well.
                        int numStrips = numberOfTiles / numTilesPerStrip;
                        // Holds exactly one tile of one-channel pixels at bytesPerSample bytes
                        // each, for example 256 × 256 × 2 = 131072 bytes for 16-bit tiles.
                        byte[] stripBuf = new byte[stripHeight * tileWidth * bytesPerSample];
                        int tilesWritten = 0;

                        // Reports zero before any work so listeners learn the total first; the
                        // total equals numberOfTiles when it divides evenly.
                        progressChanged("Convert Tiff", Channel, tilesWritten, numTilesPerStrip * numStrips);

                        for (int stripNumber = 0; stripNumber < numStrips; stripNumber++)
                        {
                            // Allocated per strip at full image width, so the right-hand partial
                            // tile is trimmed to the image edge.
                            using (Mat stripMat = new Mat(stripHeight, width, DepthType.Cv16U, 1))
                            {
                                for (int tileNumber = 0; tileNumber < numTilesPerStrip; tileNumber++)
                                {
                                    // Tiles are stored row by row, so with 4 tiles per strip,
                                    // strip 2, tile 1 reads tile index 1 + 2 × 4 = 9.
                                    tinput.ReadRawTile(tileNumber + (stripNumber * numTilesPerStrip), stripBuf, 0, -1);

                                    using (Emgu.CV.Image<Gray, UInt16> tile = new Emgu.CV.Image<Gray, UInt16>(tileWidth, stripHeight))
                                    {
                                        // Assigning Bytes copies the raw tile bytes into the image
                                        // buffer as pixels.
                                        tile.Bytes = stripBuf;
                                        // This is a view into stripMat at the tile's column
                                        // offset, so CopyTo writes straight into the strip. A
                                        // partial last tile gives only its in-image columns.
                                        using (Mat tileMat = new Mat(stripMat, new Rectangle((tileNumber) * tileWidth, 0, Math.Min(tileWidth, width - tileNumber * tileWidth), stripHeight)))
                                        {
                                            // Crops the tile to the width of its target region so
                                            // the source and destination sizes match for CopyTo.
                                            using (var tileMat2 = new Mat(tile.Mat, new Rectangle(0, 0, tileMat.Width, stripHeight)))
                                            {
                                                tileMat2.CopyTo(tileMat);
                                                tilesWritten++;
                                            }
                                        }
                                    }
                                }
                                // The strip matrix is converted to an image to get its pixel
                                // bytes, which are written unencoded as strip stripNumber.
                                using (var image = stripMat.ToImage<Gray, UInt16>(false))
                                {
                                    var bytes = image.Bytes;
                                    tempLayer.WriteRawStrip(stripNumber, bytes, bytes.Length);
                                }
                                // Reported once per strip, so progress moves in steps of
                                // numTilesPerStrip tiles.
                                progressChanged("Convert Tiff", Channel, tilesWritten, numTilesPerStrip * numStrips);
                            }
                        }
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged here and rethrown to the caller.
                logger.LogError(ex, "TiledTiffToStripedTiff exception");
                throw;
            }
        }

        /// <summary>
        /// Builds a pyramid (down-sampled version) from a tiled tiff image as it's being created
        /// </summary>
        /// <param name="TiledTiffPath"></param>
        /// <param name="logger"></param>
        public void BuildPyramid(string channel, string TiledTiffPath, ILogger logger)
        {
            try
            {
                // Stays empty if the very first level fails the stop check, so no temporary file
                // is deleted at the end.
                var newLayerFilename = string.Empty;
                var currentTiffPath = TiledTiffPath;
                int layerNumber = 0;

                // The loop ends only through the stop check below. Each pass halves the size,
                // so a level with an odd tile count is always reached.
                while (true)
                {
                    // Levels are named from 2 because the full-resolution image counts as level 1.
                    _currentStep = $"Pyramid Layer {layerNumber + 2}";
                    //Build a dataset of the currentTiffPath, one resolution at a time
                    using (Tiff inputTiff = Tiff.Open(currentTiffPath, "r"))
                    {
                        // The input is reopened on every pass: the original file first, then each
                        // temporary layer.
                        if (inputTiff == null) throw new Exception("Input tiff could not be opened.");
                        if (!inputTiff.IsTiled()) throw new Exception("Input tiff is not a tiled tiff.");

                        // Built from the open Tiff and used only to read the sizes and tile row and
                        // column counts for the stop check.
                        PyramidalTiffDimensions dimensions = new PyramidalTiffDimensions(inputTiff);

                        //If the number of tile columns or rows is odd, or the image is not whole tiles, just give up here. We don't want to have to handle partial tiles 
                        //and by definition, recursing to the next level will always halve the number of tile rows anyway.
                        if (Helpers.IsOdd(dimensions.TileCols) || Helpers.IsOdd(dimensions.TileRows) || dimensions.Width % dimensions.TileSize != 0 || dimensions.Height % dimensions.TileSize != 0) break;

                        // Writes a half-size tiled TIFF beside the input and returns its path,
                        // which becomes the input of the next pass.
                        newLayerFilename = buildPyramidLayer(channel, inputTiff);
                    }

                    // Mode "a8" opens the original file for appending in BigTIFF format, so each
                    // level is added as a new directory after the existing ones.
                    using (Tiff outputTiff = Tiff.Open(TiledTiffPath, "a8"))
                    {
                        using (Tiff layerTiff = Tiff.Open(newLayerFilename, "r"))
                        {
                            // These checks run after both opens, so a null from either call is
                            // reported before any copying starts.
                            if (outputTiff == null) throw new Exception("Destination Tiled tiff could not be opened.");
                            if (layerTiff == null) throw new Exception("Source Layer tiff could not be opened.");

                            _currentStep = $"Insert Layer {layerNumber + 2}";
                            // Copies the temporary layer's tiles into a new directory of the
                            // original file; the file is closed when the using block ends.
                            copyPyramidLayer(channel, layerTiff, outputTiff);
                        }
                    }

                    //Clean up the previous layer file
                    if (currentTiffPath != TiledTiffPath)
                        File.Delete(currentTiffPath);

                    // The next pass halves the layer just written, not the original image.
                    currentTiffPath = newLayerFilename;
                    layerNumber++;
                }

                //Now, finally clean up the last temporary tiff file
                if (!string.IsNullOrEmpty(newLayerFilename))
                    File.Delete(newLayerFilename);
            }
            catch (Exception ex)
            {
                // The exception is logged and rethrown; temporary layer files created before the
                // failure are not removed here.
                logger.LogError(ex, "BuildPyramid exception");
                throw;
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Copy the layer tiles from a smaller resolution Tiff to a larger resolution Tiff (adding/writing new
        /// image pyramid layer)
        /// </summary>
        /// <param name="sourceTiff">Tiff to get pyramid layer from</param>
        /// <param name="destTiff">Tiff to add pyramid layer to</param>
        private void copyPyramidLayer(string Channel, Tiff sourceTiff, Tiff destTiff)
        {
            //resize each tile and copy to destination tiff
            int width2 = sourceTiff.GetField(TiffTag.IMAGELENGTH)[0].ToInt();
            // In this method length2 holds the image width and width2 the image height, so the
            // destination tags below keep the source orientation.
            int length2 = sourceTiff.GetField(TiffTag.IMAGEWIDTH)[0].ToInt();
            int tileLength = sourceTiff.GetField(TiffTag.TILEWIDTH)[0].ToInt();
            int xres = sourceTiff.GetField(TiffTag.XRESOLUTION)[0].ToInt();
            int yres = sourceTiff.GetField(TiffTag.YRESOLUTION)[0].ToInt();
            // GetFieldDefaulted returns the TIFF default unit when the tag is absent, so this read
            // does not fail on a missing unit.
            ResUnit rUnits = (ResUnit)sourceTiff.GetFieldDefaulted(TiffTag.RESOLUTIONUNIT).First().ToInt();
            Compression comp = (Compression)sourceTiff.GetField(TiffTag.COMPRESSION)[0].ToInt();
            int bitsPerSample = sourceTiff.GetField(TiffTag.BITSPERSAMPLE)[0].ToInt();
            int samplesPerPixel = sourceTiff.GetField(TiffTag.SAMPLESPERPIXEL)[0].ToInt();
            // Assumes square tiles; for example, 256-pixel tiles of 16-bit single-channel data
            // give 256 × 256 × 16 × 1 / 8 = 131072 bytes.
            int bytesPerTile = (tileLength * tileLength * bitsPerSample * samplesPerPixel) / 8;
            // Integer division counts whole tiles only, which matches BuildPyramid writing layers
            // only when the size is a whole number of tiles.
            int inputTileCols = length2 / tileLength;
            int inputTileRows = width2 / tileLength;
            int numTiles = inputTileCols * inputTileRows;

            // The total here is the tile count of this one layer, not of the whole pyramid.
            progressChanged(_currentStep, Channel, 0, numTiles);

            // These tags are set on destTiff's new directory and must be in place before the first
            // tile is written.
            destTiff.SetField(TiffTag.IMAGEWIDTH, length2);
            destTiff.SetField(TiffTag.IMAGELENGTH, width2);
            destTiff.SetField(TiffTag.COMPRESSION, comp);
            destTiff.SetField(TiffTag.PHOTOMETRIC, sourceTiff.GetField(TiffTag.PHOTOMETRIC)[0].ToInt());
            destTiff.SetField(TiffTag.FILLORDER, FillOrder.MSB2LSB);
            destTiff.SetField(TiffTag.ROWSPERSTRIP, width2);
            destTiff.SetField(TiffTag.XRESOLUTION, xres);
            destTiff.SetField(TiffTag.YRESOLUTION, yres);
            destTiff.SetField(TiffTag.RESOLUTIONUNIT, rUnits);
            destTiff.SetField(TiffTag.BITSPERSAMPLE, bitsPerSample);
            destTiff.SetField(TiffTag.SAMPLESPERPIXEL, samplesPerPixel);
            destTiff.SetField(TiffTag.PLANARCONFIG, PlanarConfig.CONTIG);
            destTiff.SetField(TiffTag.TILEWIDTH, tileLength);
            destTiff.SetField(TiffTag.TILELENGTH, tileLength);

            // One buffer is reused for every tile, so each read fills exactly bytesPerTile bytes.
            byte[] tileBuf = new byte[bytesPerTile];
            for (int i = 0; i < numTiles; i++)
            {
                // Uncompressed tiles are copied byte for byte; compressed tiles are decoded and
                // encoded again with the same compression set above.
                if (comp == Compression.NONE)
                {
                    sourceTiff.ReadRawTile(i, tileBuf, 0, tileBuf.Length);
                    destTiff.WriteRawTile(i, tileBuf, tileBuf.Length);
                }
                else
                {
                    sourceTiff.ReadEncodedTile(i, tileBuf, 0, tileBuf.Length);
                    destTiff.WriteEncodedTile(i, tileBuf, tileBuf.Length);
                }

                // The count passed is the tile index, so the last report is numTiles - 1 rather
                // than numTiles.
                progressChanged(_currentStep, Channel, i, numTiles);
            }
        }

        /// <summary>
        /// Builds a pyramid for the input Tiled TIFF, creating a Temp Tiff file at half resolution 
        /// </summary>
        private string buildPyramidLayer(string channel, Tiff inputTiff)
        {
            int tileNumber = 0;
            // A new GUID name in the input's own directory keeps each temporary layer apart from
            // the original and from earlier layers.
            string OutputTiffFilename = Path.Combine(Path.GetDirectoryName(inputTiff.FileName()), $"{Guid.NewGuid().ToString()}.tiff");

            // Mode "w8" creates the layer as a BigTIFF file.
            using (var tempLayer = Tiff.Open(OutputTiffFilename, "w8"))
            {
                int imageWidth = inputTiff.GetField(TiffTag.IMAGEWIDTH)[0].ToInt();
                int imageHeight = inputTiff.GetField(TiffTag.IMAGELENGTH)[0].ToInt();
                // Resolution is pixels per unit, and this level has half as many pixels per unit.
                int previousResolutionX = inputTiff.GetField(TiffTag.XRESOLUTION)[0].ToInt() / 2; // /2 because we're downsampling by 2
                int previousResolutionY = inputTiff.GetField(TiffTag.YRESOLUTION)[0].ToInt() / 2; // /2 because we're downsampling by 2
                ResUnit resUnit = (ResUnit)inputTiff.GetField(TiffTag.RESOLUTIONUNIT)[0].ToInt();
                Compression comp = (Compression)inputTiff.GetField(TiffTag.COMPRESSION)[0].ToInt();
                Photometric photometric = (Photometric)inputTiff.GetField(TiffTag.PHOTOMETRIC)[0].ToInt();
                var bitspersample = inputTiff.GetField(TiffTag.BITSPERSAMPLE)[0].ToInt();
                var samplesperpixel = inputTiff.GetField(TiffTag.SAMPLESPERPIXEL)[0].ToInt();
                // Halving is exact only because BuildPyramid calls this only when the tile rows
                // and columns are even.
                int outputImageWidth = imageWidth / 2;
                int outputImageHeight = imageHeight / 2;
                int inputTileSize = inputTiff.GetField(TiffTag.TILEWIDTH)[0].ToInt();
                int inputTileCols = imageWidth / inputTileSize;
                int inputTileRows = imageHeight / inputTileSize;
                // Computed per tile; for 8-bit RGB tiles of 256 pixels this gives 3 × 256 × 256 =
                // 196608 bytes.
                int bytesPerTile = (bitspersample * samplesperpixel) / 8 * inputTileSize * inputTileSize;
                // For example, an input of 8 × 6 tiles gives 48 / 4 = 12 output tiles, since each
                // output tile comes from a 2 × 2 block.
                int outputTotalTiles = (inputTileRows * inputTileCols) / 4; //We divide by 4 here because we have a 2x2 tile writing loop
                int halfSize = inputTileSize / 2;

                // The extra 1 in the total keeps the reports after each tile row at or below the
                // total.
                progressChanged(_currentStep, channel, 0, outputTotalTiles + 1);

                tempLayer.SetField(TiffTag.IMAGEWIDTH, outputImageWidth);
                tempLayer.SetField(TiffTag.IMAGELENGTH, outputImageHeight);
                tempLayer.SetField(TiffTag.COMPRESSION, comp);
                tempLayer.SetField(TiffTag.PHOTOMETRIC, photometric);
                tempLayer.SetField(TiffTag.FILLORDER, FillOrder.MSB2LSB);
                tempLayer.SetField(TiffTag.ROWSPERSTRIP, outputImageHeight);
                tempLayer.SetField(TiffTag.XRESOLUTION, previousResolutionX);
                tempLayer.SetField(TiffTag.YRESOLUTION, previousResolutionY);
                tempLayer.SetField(TiffTag.RESOLUTIONUNIT, resUnit);
                tempLayer.SetField(TiffTag.BITSPERSAMPLE, bitspersample);
                tempLayer.SetField(TiffTag.SAMPLESPERPIXEL, samplesperpixel);
                tempLayer.SetField(TiffTag.PLANARCONFIG, PlanarConfig.CONTIG);
                tempLayer.SetField(TiffTag.TILEWIDTH, inputTileSize);
                tempLayer.SetField(TiffTag.TILELENGTH, inputTileSize);

                // Holds one input tile scaled to half size; it is reused for every tile, and each
                // copy fills one quarter of an output tile.
                using (Mat resizedMat = new Mat(halfSize, halfSize, DepthType.Cv16U, 1))
                {
                    // Only 16-bit grayscale and 8-bit RGB layouts are resampled, each with a
                    // matching Emgu image type.
                    if (photometric == Photometric.MINISBLACK && bitspersample == 16)
                    {
                        using (Emgu.CV.Image<Gray, UInt16> inputTile = new Emgu.CV.Image<Gray, UInt16>(inputTileSize, inputTileSize))
                        {
                            using (Emgu.CV.Image<Gray, UInt16> outputTile = new Emgu.CV.Image<Gray, UInt16>(inputTileSize, inputTileSize))
                            {
                                // Stepping rows and columns by 2 visits each 2 × 2 block once, and
                                // row-major order matches the numbering of output tiles.
                                for (int row = 0; row < inputTileRows; row += 2)
                                {
                                    for (int col = 0; col < inputTileCols; col += 2)
                                    {
                                        // Returns the next output tile number, which drives both
                                        // the write position and the progress count.
                                        tileNumber = CopyTile<Gray, UInt16>(
                                            inputTiff,
                                            tileNumber,
                                            tempLayer,
                                            outputTile,
                                            inputTile,
                                            resizedMat,
                                            inputTileSize,
                                            inputTileCols,
                                            bytesPerTile,
                                            halfSize,
                                            row,
                                            col,
                                            comp);
                                    }

                                    //Report progress of writing the pixels to the tiff
                                    progressChanged(_currentStep, channel, tileNumber + 1, outputTotalTiles + 1);
                                }
                            }
                        }
                    }

                    // Same 2 × 2 block walk as the grayscale branch, using three-channel 8-bit
                    // images.
                    if (photometric == Photometric.RGB && bitspersample == 8)
                    {
                        using (Emgu.CV.Image<Rgb, Byte> inputTile = new Emgu.CV.Image<Rgb, Byte>(inputTileSize, inputTileSize))
                        {
                            using (Emgu.CV.Image<Rgb, Byte> outputTile = new Emgu.CV.Image<Rgb, Byte>(inputTileSize, inputTileSize))
                            {
                                for (int row = 0; row < inputTileRows; row += 2)
                                {
                                    for (int col = 0; col < inputTileCols; col += 2)
                                    {
                                        tileNumber = CopyTile<Rgb, Byte>(
                                            inputTiff,
                                            tileNumber,
                                            tempLayer,
                                            outputTile,
                                            inputTile,
                                            resizedMat,
                                            inputTileSize,
                                            inputTileCols,
                                            bytesPerTile,
                                            halfSize,
                                            row,
                                            col,
                                            comp);
                                    }
                                    //Report progress of writing the pixels to the tiff
                                    progressChanged(_currentStep, channel, tileNumber + 1, outputTotalTiles + 1);

                                }
                            }
                        }
                    }
                }
            }

            // Returned to BuildPyramid, which appends this layer to the original file and deletes
            // the temporary file later.
            return OutputTiffFilename;
        }

        /// <summary>
        /// Builds one output tile from a 2 × 2 block of input tiles, each scaled to half size, and
        /// writes it as tile tileNumber of tempLayer. The outputTile parameter is the image that
        /// receives the scaled quarters and is the one written, while inputTile receives each raw
        /// tile; both must be tileSize square with the same pixel type.
        /// </summary>
        private static int CopyTile<TColor,TDepth>(
                Tiff inputTiff, 
                int tileNumber,
                Tiff tempLayer, 
                Emgu.CV.Image<TColor, TDepth> inputTile,
                Emgu.CV.Image<TColor, TDepth> outputTile,
                Mat resizedMat,
                int tileSize,
                int inputTileCols,
                int bytesPerTile,
                int halfSize,
                int row,
                int col,
                Compression comp) 
            where TColor : struct, IColor 
            where TDepth : new()
        {
            // A new buffer is made for each output tile, sized for one input tile.
            byte[] tileBuf = new byte[bytesPerTile];

            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    // The input tile at block position (i, j) has index col + j + (row + i) ×
                    // inputTileCols; with 8 columns, row 2, col 4, i 1 and j 0 this is 28.
                    if (comp == Compression.NONE)
                        inputTiff.ReadRawTile(col + j + ((row + i) * inputTileCols), tileBuf, 0, -1);
                    else
                        inputTiff.ReadEncodedTile(col + j + ((row + i) * inputTileCols), tileBuf, 0, -1);

                    // Copies the tile bytes into the image so it can be resized as a matrix.
                    inputTile.Bytes = tileBuf;
                    // Lanczos4 interpolation uses an 8 × 8 neighbourhood; it is slower than area
                    // averaging but gives sharper down-sampled levels.
                    CvInvoke.Resize(inputTile.Mat, resizedMat, resizedMat.Size, 0, 0, Inter.Lanczos4);

                    // Selects quadrant (j, i) of the output tile, so j picks left or right and i
                    // picks top or bottom.
                    Mat roiMat = new Mat(outputTile.Mat, new Rectangle(j * halfSize, i * halfSize, halfSize, halfSize));
                    resizedMat.CopyTo(roiMat);
                }
            }

            // The write uses the same raw or encoded choice as the reads, matching the compression
            // tag set on tempLayer.
            if (comp == Compression.NONE)
                tempLayer.WriteRawTile(tileNumber, outputTile.Bytes, outputTile.Bytes.Length);
            else
                tempLayer.WriteEncodedTile(tileNumber, outputTile.Bytes, outputTile.Bytes.Length);

            // Output tiles are numbered one after another, which matches row-major layout because
            // the output has half as many tile columns.
            tileNumber++;
            return tileNumber;
        }
        /// <summary>
        /// The null-conditional call means nothing happens when no handler is attached.
        /// </summary>
        private void progressChanged(string Message, string ch, int tilesWritten, int totalTiles)
        {
            Progress?.Invoke(this, new ProgressEventArgs(ch, tilesWritten, totalTiles, Message));
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns pixels per centimetre or per inch for a given scale. For example, Scale 1 and
        /// 0.325 microns per pixel give 10000 / 0.325 ≈ 30769 per centimetre or 25400 / 0.325 ≈
        /// 78154 per inch, and Scale 0.5 gives about 15385 per centimetre.
        /// </summary>
        public static int CalculateScaleResolution(double Scale, double instrumentMicronsPerPx, ResUnit Units = ResUnit.CENTIMETER)
        {
            int result = 0;

            // Zero is replaced by the class default, so the division never divides by zero;
            // negative values are not checked.
            if (instrumentMicronsPerPx == 0) instrumentMicronsPerPx = MicronsPerPixel;

            // Any unit other than centimetre, including NONE, is treated as inches.
            if (Units == ResUnit.CENTIMETER)
                result = Convert.ToInt32(Math.Round((MicronsPerCm / instrumentMicronsPerPx) * Scale, 0));
            else
                result = Convert.ToInt32(Math.Round((MicronsPerInch / instrumentMicronsPerPx) * Scale, 0));

            return result;
        }

        /// <summary>
        /// Take an array of single page TIFF files that are all part of one "channel" of a GeoMx read or scan, and concatenate them into a single
        /// multipage tiff, with each page assigned the original array index of the incomign array of filenames.
        /// </summary>
        /// <param name="singlePageTIffFilenames">An arrya of ordered TIFF file names that are each single page, that need to be concatenated into a single multipage tiff file</param>
        /// <param name="multipageTiffFilename">The resulting multipage tiff filename</param>
        public static void SinglePageTiffsToMultipageTiff(string[] singlePageTIffFilenames, string multipageTiffFilename)
        {
            // Count() is the LINQ extension here and gives the array length.
            int numFiles = singlePageTIffFilenames.Count();

            // Every page is written to this one output handle, with each page's tags set before
            // its rows are written.
            using (Tiff outputTiff = Tiff.Open(multipageTiffFilename, "w"))
            {
                for (int i = 0; i < numFiles; i++)
                {
                    using (Tiff tiff = Tiff.Open(singlePageTIffFilenames[i], "r"))
                    {
                        // The row count is read from the input so exactly that many scanlines are
                        // copied.
                        int rows = tiff.GetField(TiffTag.IMAGELENGTH)[0].ToInt();
                        outputTiff.SetField(TiffTag.IMAGEWIDTH, tiff.GetField(TiffTag.IMAGEWIDTH)[0].ToInt());
                        outputTiff.SetField(TiffTag.IMAGELENGTH, tiff.GetField(TiffTag.IMAGELENGTH)[0].ToInt());
                        outputTiff.SetField(TiffTag.BITSPERSAMPLE, tiff.GetField(TiffTag.BITSPERSAMPLE)[0].ToInt());
                        outputTiff.SetField(TiffTag.SAMPLESPERPIXEL, tiff.GetField(TiffTag.SAMPLESPERPIXEL)[0].ToInt());
                        outputTiff.SetField(TiffTag.PHOTOMETRIC, tiff.GetField(TiffTag.PHOTOMETRIC)[0].ToInt());
                        outputTiff.SetField(TiffTag.ROWSPERSTRIP, tiff.GetField(TiffTag.ROWSPERSTRIP)[0].ToInt());
                        // Marks each directory as one page of a multipage document.
                        outputTiff.SetField(TiffTag.SUBFILETYPE, FileType.PAGE);
                        // PAGENUMBER takes two values, the zero-based page index and the total
                        // page count, so the third of five files becomes page 2 of 5.
                        outputTiff.SetField(TiffTag.PAGENUMBER, i, numFiles);

                        // Scanline size comes from the input, so each page's rows are copied at
                        // that page's own width and sample layout.
                        byte[] buf = new byte[tiff.ScanlineSize()];
                        for (int row = 0; row < rows; row++)
                        {
                            tiff.ReadScanline(buf, row);
                            outputTiff.WriteScanline(buf, row);
                        }

                        // Closes the current page's directory so the next pass begins a new page.
                        outputTiff.WriteDirectory();
                    }
                }
            }
        }
        #endregion

    }
}
