/*
 * Static helpers, each of which opens an image file for a single query and closes it again. One
 * reports the file's pyramid level count. The other reads one whole level as a 16-bit grayscale
 * Emgu image.
 */
using System;
using System.Drawing;
using System.Linq;


using Emgu.CV.Structure;
using Emgu.CV;
using Emgu.CV.CvEnum;

namespace TalviTo.Common.Image.Alignment
{
    public sealed class RennedexConversions
    {
        public static int GetNumLevels(string filename)
        {
            using (var fileHandle = new Image.Alignment.ImageFileHandle(filename, true))
            {
                return fileHandle.GetNumLevels();
            }
        }

        public static Emgu.CV.Image<Gray, ushort> GetPyramidImage(string filename, int resolutionLevel)
        {
            // This handle is disposed when the method returns, which closes the native file.
            using var fileHandle = new Image.Alignment.ImageFileHandle(filename, true);
            var numLevels = fileHandle.GetNumLevels();
            var extents = Enumerable.Range(0, numLevels).Select(lvl => fileHandle.GetExtents(lvl));
            var spacings_zero_indxd = fileHandle.GetSpacings(resolutionLevel);

            // ElementAt enumerates the lazy extents query only as far as resolutionLevel.
            var lowResRect = new Rectangle(new Point(0, 0), extents.ElementAt(resolutionLevel));

            // The lambda is invoked immediately, so the read happens while fileHandle is still
            // open.
            return new Func<Emgu.CV.Image<Gray, ushort>>(
                    () =>
                    {
                        using (Emgu.CV.Mat? mat = fileHandle.GetSubImage(lowResRect, resolutionLevel))
                        {
                            return mat.ToImage<Gray, ushort>();
                        }
                    })();
        }
    }
}
