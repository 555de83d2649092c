/*
 * Base for tile sources that serve square display tiles from a zoom pyramid. Callers address a
 * tile by column, row and zoom, and that address is turned into a pixel rectangle and passed to
 * the derived class's rectangle overload. Zoom maps to a pyramid level counted down from
 * NumLevels, and pixel values scale by powers of two between levels. Derived classes share helpers
 * that encode a bitmap to bytes, pad an image to a larger size and parse hex colors.
 */
using System.Collections.Concurrent;
using System.Drawing.Imaging;
using System;
using System.Drawing;
using System.Linq;
using System.IO;
using TalviTo.Common.Image.Processing;
using System.Threading.Tasks;
using TalviTo.Common.Image.Data.Enums;
using Microsoft.Extensions.Logging;
using Emgu.CV;

namespace TalviTo.Common.Image.Core
{
  public abstract class AbstractDisplayTile: IDisplayTile
  {
    public const int DefaultTileSize = 256;
    public const int DefaultQuality = 75;
        
    protected readonly ILogger Log;

    /// <summary>
    /// Divides by 2^level, where the level is NumLevels minus zoom; e.g. NumLevels 5 and zoom 3
    /// give level 2, so 100 becomes 25.
    /// </summary>
    public float ScalePixelsToZoom (Single x, int zoom)
    {
      int pyramidZoom = GetPyramidLevel(zoom);
      if (pyramidZoom == 0)
        return x;

      return(float)(x / Math.Pow(2,pyramidZoom));
    }

    /// <summary>
    /// Inverse of ScalePixelsToZoom: in the same example, 25 goes back to 100.
    /// </summary>
    public float ResetPixelsFromZoom (Single x, int zoom)
    {
      int pyramidZoom = GetPyramidLevel(zoom);
      if (pyramidZoom == 0)
        return x;

      return (float)(Math.Pow(2,pyramidZoom) * x);
    }

    public virtual int NumLevels {get; set;}

    public virtual int TileSize {get; set;}

    /// <summary>
    /// A zoom at or above NumLevels clamps to level 0, meaning no scaling.
    /// </summary>
    private int GetPyramidLevel(int zoom)
    {
      return Math.Max(this.NumLevels - zoom, 0);
    }

    public abstract Task<byte[]> GetDisplayImageAsync(Rectangle r, int z, TileOutputFormat? outputFormat = null, int quality = DefaultQuality);

    public Task<byte[]> GetDisplayImageAsync(int x, int y, int z, TileOutputFormat? outputFormat = null, int quality = DefaultQuality)
    {
      // Tile column 2 and row 3 at size 256 map to a 256×256 rectangle at (512, 768).
      var displayRect = new Rectangle(x * TileSize, y * TileSize, TileSize, TileSize);

      return GetDisplayImageAsync(displayRect, z, outputFormat, quality);
    }

    public virtual TileOutputFormat DefaultOutputFormat { get; }

    /// <summary>
    /// Returns null when the format has no case or saving throws; the error is logged and not
    /// rethrown. A null bitmap skips saving and yields an empty array.
    /// </summary>
    protected static byte[] Encode(ILogger logger, TileOutputFormat format, System.Drawing.Bitmap resultBitmap, int quality = DefaultQuality)
    {
      byte[] resultBytes = null;
      try
      {
        switch (format)
        {
          case TileOutputFormat.JPG:

            var imageEncoder = ImageFileEncoders.GetEncoderInfo("image/jpeg");

            var encoderParametersPng = new EncoderParameters(1);
            // The quality setting is used only for JPEG; the PNG and TIFF cases ignore it.
            encoderParametersPng.Param[0] = new EncoderParameter(Encoder.Quality, quality);

            using (MemoryStream stream = new MemoryStream())
            {
              resultBitmap?.Save(stream, imageEncoder, encoderParametersPng);
              resultBytes = stream.ToArray();
            }
            break;

          case TileOutputFormat.PNG:
            using (MemoryStream stream = new MemoryStream())
            {
              resultBitmap?.Save(stream, ImageFormat.Png);
              resultBytes = stream.ToArray();
            }
            break;

          case TileOutputFormat.TIFF:
            using (MemoryStream stream = new MemoryStream())
            {
              resultBitmap?.Save(stream, ImageFormat.Tiff);
              resultBytes = stream.ToArray();
            }
            break;

          default:

            logger.LogError($"Encode: TileOutputFormat {format} not implemented for encoding.");
            break;
        }
      }
      catch (Exception ex)
      {
        logger.LogError(ex, ex.Message);
      }

      return resultBytes;
    }

    /// <summary>
    /// Keeps the image at the top-left and fills the added rows below and columns to the right with
    /// zero; e.g. a 200-wide, 180-tall image padded to 256×256 gains 76 rows and 56 columns.
    /// </summary>
    protected Mat GetPaddedImage(Mat origImage, Size newSize)
    {
      Mat returnImage = new Mat(newSize, origImage.Depth, origImage.NumberOfChannels);

      CvInvoke.CopyMakeBorder(origImage, returnImage, 0, newSize.Height - origImage.Height, 0,
        newSize.Width - origImage.Width, Emgu.CV.CvEnum.BorderType.Constant, new Emgu.CV.Structure.MCvScalar(0));

      return returnImage;
    }

    protected (int, int, int) GetRgbValues(string hexString)
    {
      if(string.IsNullOrEmpty(hexString))
        throw new ArgumentException("Invalid empty hex color string");

      hexString = hexString.Replace("#", "");
      // An eight-digit string passes this check, but only the first six digits are read below.
      // Non-hex digits make int.Parse throw.
      if(hexString.Length != 6 && hexString.Length != 8)
        throw new ArgumentException("Invalid hex color string: " + hexString);

      int r = int.Parse(hexString.Substring(0, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
      int g = int.Parse(hexString.Substring(2, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
      int b = int.Parse(hexString.Substring(4, 2), System.Globalization.NumberStyles.AllowHexSpecifier);

      return (r, g, b);
    }

    public virtual void Dispose()
    {
    }
  }
}
