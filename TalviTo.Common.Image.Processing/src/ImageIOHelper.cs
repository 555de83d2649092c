/*
 * Writes each page of a multi-page image file as its own TIFF, and sums a list of images pixel by
 * pixel. SaveSingleChannelFovFiles takes a field index from the input file name, reads every page,
 * optionally rotates, flips and scales each one, saves it, and then disposes all of the pages.
 * CombineMats accumulates its inputs into a zeroed image shaped like the first one.
 */
using Emgu.CV;
using Emgu.CV.CvEnum;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace TalviTo.Common.Image.Processing
{
    public class ImageIOHelper
    {
        public void SaveSingleChannelFovFiles(string filename, string path, string guid,
            bool rotate90cw = false, bool flip = false, int resize = 1)
        {
            var fileNameWoExt = Path.GetFileNameWithoutExtension(filename);
            // The index is the text after "_F" up to "_Z", or up to the end if "_Z" does not
            // follow; for "plate_F12_Z3" start is 7, finish is 9, and fileIdx is 12.
            int start = fileNameWoExt.IndexOf("_F") + 2;
            int finish = fileNameWoExt.Length;
            if (fileNameWoExt.IndexOf("_Z") > start)
                finish = fileNameWoExt.IndexOf("_Z");
            var fileIdx = Convert.ToInt32(fileNameWoExt.Substring(start, finish - start));
            // AnyDepth keeps 16-bit pages at 16 bits. The i-th page is saved with channel number
            // w{i+1}.
            Mat[] imgs = CvInvoke.Imreadmulti(filename, ImreadModes.AnyDepth);
            if (imgs == null)
                return;
            for (int i = 0; i < imgs.Length; i++)
            {
                var tifFileName = Path.Combine(path, $"{guid}_w{i + 1}_s{fileIdx}_t1.tif");
                // Transposing and then flipping horizontally rotates the image 90° clockwise.
                if (rotate90cw)
                    CvInvoke.Transpose(imgs[i], imgs[i]);
                // XOR: with both rotate90cw and flip set, the two horizontal flips cancel and only
                // the transpose remains; with flip alone, only the horizontal flip is applied.
                if (flip ^ rotate90cw)
                    CvInvoke.Flip(imgs[i], imgs[i], FlipType.Horizontal);
                // Both axes are scaled by the same integer factor with cubic interpolation, so 2
                // doubles the width and the height.
                if (resize != 1)
                    CvInvoke.Resize(imgs[i], imgs[i], Size.Empty, resize, resize, Inter.Cubic);
                imgs[i].Save(tifFileName);
            }
            foreach (var mat in imgs)
                mat.Dispose();
        }

        public Mat CombineMats(List<Mat> mats)
        {
            if (mats.Count > 0)
            {
                // Each input is expected to match the first mat's size, depth and channel count;
                // Add writes the running total back into desMat.
                Mat desMat = new Mat(mats[0].Size, mats[0].Depth, mats[0].NumberOfChannels);
                desMat.SetTo(new Emgu.CV.Structure.MCvScalar(0));
                for (int i = 0; i < mats.Count; i++)
                {
                    CvInvoke.Add(mats[i], desMat, desMat);
                }
                return desMat;
            }
            else
                return null;
        }

    }
}
