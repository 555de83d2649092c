/*
 * Contract for a disposable source of display tiles. It sets tile size and level count, converts
 * pixel values to and from a zoom level, and returns encoded image bytes for a tile index or pixel
 * rectangle at zoom z. The output format and quality are optional, with quality defaulting to 75.
 */
using Emgu.CV.Structure;
using TalviTo.Common.Image.Data.Enums;
using System.Drawing;
using System.Threading.Tasks;

#nullable enable
namespace TalviTo.Common.Image.Core
{
    public interface IDisplayTile: System.IDisposable
    {
        TileOutputFormat DefaultOutputFormat { get; }
        int TileSize { get; set; }
        int NumLevels { get; set; }

        float ScalePixelsToZoom(float x, int zoom);
        float ResetPixelsFromZoom(float x, int zoom);
        Task<byte[]?> GetDisplayImageAsync(int x, int y, int z, TileOutputFormat? outputFormat = null, int quality = 75);
        Task<byte[]?> GetDisplayImageAsync(Rectangle r, int z, TileOutputFormat? outputFormat = null, int quality = 75);

    }
}
#nullable disable
