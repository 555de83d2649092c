/*
 * Converts 16-bit grayscale images between System.Drawing bitmaps and Emgu mats, and reduces
 * 16-bit or double images to 8 bits with linear intensity windows. The windows come from the image
 * minimum and maximum, from the minimum and mean with a contrast factor, from cutoffs the caller
 * gives, or from the mean plus three standard deviations. The Mat overload calls the
 * automatic-cutoff overload, which in turn calls the explicit-cutoff overload to do the scaling.
 */
using Emgu.CV;
using Emgu.CV.CvEnum;
using Emgu.CV.Structure;
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace TalviTo.Common.Image.Processing
{
    public class ImageTypeHelper
    {
        public Mat ConvertBitmap16ToMat(Bitmap bmp)
        {
            Rectangle rect = new Rectangle(0, 0, bmp.Width, bmp.Height);
            // The bitmap is expected to hold single-channel 16-bit pixels, because its buffer is
            // read as Cv16U with one channel.
            BitmapData data = bmp.LockBits(rect, ImageLockMode.ReadWrite, bmp.PixelFormat);
            IntPtr ptr = data.Scan0;
            int length = data.Stride;
            // mat2 only wraps the locked bitmap memory, and the stride accounts for row padding.
            // Its pixels are copied into the owned mat1 before UnlockBits, because the wrapped
            // memory is only valid while the bitmap is locked.
            Mat mat2 = new Mat(bmp.Height, bmp.Width, DepthType.Cv16U, 1, ptr, length);
            Mat mat1 = new Mat(bmp.Height, bmp.Width, DepthType.Cv16U, 1);
            mat2.CopyTo(mat1);
            bmp.UnlockBits(data);
            return mat1;
        }

        public Bitmap ConvertMat16toBitmap(Mat inMat)
        {
            Rectangle rect = new Rectangle(0, 0, inMat.Cols, inMat.Rows);
            Bitmap bmp = new Bitmap(inMat.Cols, inMat.Rows, PixelFormat.Format16bppGrayScale);
            BitmapData data = bmp.LockBits(rect, ImageLockMode.WriteOnly, bmp.PixelFormat);
            IntPtr ptr = data.Scan0;
            int length = data.Stride;
            // This header points straight at the bitmap's locked buffer, so CopyTo writes inMat's
            // pixels into the bitmap itself. The header must match inMat's size and type for the
            // copy to land there.
            Mat mat = new Mat(bmp.Height, bmp.Width, DepthType.Cv16U, 1, ptr, length);
            inMat.CopyTo(mat);
            bmp.UnlockBits(data);
            return bmp;
        }

        /// <summary>
        /// Convert to 8bit from 16bit.
        /// </summary>
        public Image<Gray, byte> ConvertTo8Bit(
            Image<Gray, ushort> grayImage, ref double minVal, ref double maxVal)
        {
            int width = grayImage.Width;
            int height = grayImage.Height;
            Image<Gray, byte> output = new Image<Gray, byte>(width, height);
            ushort[,,] data = grayImage.Data;
            byte[,,] array2 = output.Data;
            minVal = 0;
            maxVal = 0;
            Point point = new Point();
            Point point2 = new Point();
            // The image minimum and maximum are also handed back to the caller through the ref
            // parameters.
            CvInvoke.MinMaxLoc(grayImage, ref minVal, ref maxVal, ref point, ref point2);
            // This maps minVal to 0 and maxVal to 255. For min 1000 and max 5000, scale is 0.06375
            // and shift is -63.75, so pixel 3000 gives 127.5, which rounds to 128.
            double scale = 255 / (maxVal - minVal);
            double shift = -(minVal * 255) / (maxVal - minVal);
            for (int i = 0; i < height; i++)
            {
                for (int j = 0; j < width; j++)
                {
                    array2[i, j, 0] = (byte)Math.Round(scale * data[i, j, 0] + shift);
                }
            }
            return output;
        }

        /// <summary>
        /// Convert to 8bit from double.
        /// </summary>
        public Image<Gray, byte> ConvertTo8Bit(Image<Gray, double> grayImage)
        {
            int width = grayImage.Width;
            int height = grayImage.Height;
            Image<Gray, byte> output = new Image<Gray, byte>(width, height);
            double[,,] data = grayImage.Data;
            byte[,,] array2 = output.Data;
            double minVal = 0;
            double maxVal = 0;
            Point point = new Point();
            Point point2 = new Point();
            // The same min-max stretch as the 16-bit overload, applied to double pixel data.
            CvInvoke.MinMaxLoc(grayImage, ref minVal, ref maxVal, ref point, ref point2);
            double scale = 255 / (maxVal - minVal);
            double shift = -(minVal * 255) / (maxVal - minVal);
            for (int i = 0; i < height; i++)
            {
                for (int j = 0; j < width; j++)
                {
                    array2[i, j, 0] = (byte)Math.Round(scale * data[i, j, 0] + shift);
                }
            }
            return output;
        }

        /// <summary>
        /// Convert 16bit to 8bit with adjustable cut off range
        /// </summary>
        /// <param name="image"></param>
        /// <param name="isNuclear"></param>
        /// <param name="lowerCutOff"></param>
        /// <param name="upperCutOff"></param>
        /// <returns></returns>
        public Image<Gray, byte> ConvertTo8Bit(Image<Gray, ushort> image, bool isNuclear, out int lowerCutOff, out int upperCutOff)
        {
            double contrastLevel = 25;
            if (isNuclear)
                contrastLevel = 35;    // for nuclear staining
            // Starting at 65535, the top of the ushort range, lets the first pixel become the
            // minimum.
            lowerCutOff = 65535;
            double avg = 0;
            int maxPixVal = 0;
            int width = image.Width;
            int height = image.Height;
            ushort[,,] data = image.Data;
            for (int i = 0; i < height; i++)
            {
                for (int j = 0; j < width; j++)
                {
                    int pixVal = (int)data[i, j, 0];
                    avg += pixVal;
                    if (pixVal < lowerCutOff)
                        lowerCutOff = pixVal;
                    if (pixVal >= maxPixVal)
                        maxPixVal = pixVal;
                }
            }
            avg /= width * height;
            // The upper cutoff lies contrastLevel times the min-to-mean distance above the mean.
            // For min 100, mean 200 and contrast 25 it is 2700, and it is capped at the brightest
            // pixel, for example 2000.
            upperCutOff = (int)Math.Round((avg - lowerCutOff) * contrastLevel + avg);
            if (upperCutOff > maxPixVal)
                upperCutOff = maxPixVal;
            if (lowerCutOff < 0)
                lowerCutOff = 0;
            // On a flat image, min, mean and max are all equal, so upperCutOff equals lowerCutOff.
            // Lowering lowerCutOff by one keeps the divisor in the scaling nonzero.
            if (lowerCutOff >= upperCutOff)
                lowerCutOff = upperCutOff - 1;
            return ConvertTo8Bit(image.Mat, lowerCutOff, upperCutOff);
        }

        public Image<Gray, byte> ConvertTo8Bit(Mat grayMat)
        {
            // The temporary 16-bit image is disposed on exit; the returned 8-bit image is a
            // separate object.
            using (Image<Gray, ushort> image = grayMat.ToImage<Gray, ushort>())
            {
                // Uses the default contrast of 25, and discards the cutoffs that were computed.
                return ConvertTo8Bit(image, false, out _, out _);
            }
        }

        /// <summary>
        /// Converts 16 bit images to 8 bit images with adjustable cut off ranges
        /// </summary>
        /// <param name="grayMat"></param>
        /// <param name="lowerCutoffPoint"></param>
        /// <param name="upperCutoffPoint"></param>
        /// <returns></returns>
        public Image<Gray, byte> ConvertTo8Bit(Mat grayMat, int lowerCutoffPoint, int upperCutoffPoint)
        {
            var output = new Image<Gray, byte>(grayMat.Width, grayMat.Height);
            var data = output.Data;

            // lowerCutoffPoint maps to 0 and upperCutoffPoint maps to 255. For cutoffs 100 and
            // 2000, pixel 100 gives 0 and pixel 2000 gives 255.
            double scale = 255.0 / (upperCutoffPoint - lowerCutoffPoint);
            double shift = -(lowerCutoffPoint * 255.0) / (upperCutoffPoint - lowerCutoffPoint);
            // Converting to Cv8U saturates the result, so pixels below the lower cutoff become 0
            // and pixels above the upper cutoff become 255.
            grayMat.ConvertTo(output, DepthType.Cv8U, scale, shift);

            return output;
        }

        public Image<Gray, byte> ConvertTo8Bit(Image<Gray, ushort> grayImage)
        {
            int width = grayImage.Width;
            int height = grayImage.Height;
            Image<Gray, byte> output = new Image<Gray, byte>(width, height);
            ushort[,,] data = grayImage.Data;
            byte[,,] array2 = output.Data;
            double minVal = 0;
            double maxVal = 0;
            Point point = new Point();
            Point point2 = new Point();
            // The same min-max stretch as the ref overload, but it does not report the extremes.
            CvInvoke.MinMaxLoc(grayImage, ref minVal, ref maxVal, ref point, ref point2);
            double scale = 255.0 / (maxVal - minVal);
            double shift = -(minVal * 255.0) / (maxVal - minVal);
            for (int i = 0; i < height; i++)
            {
                for (int j = 0; j < width; j++)
                {
                    array2[i, j, 0] = (byte)Math.Round(scale * data[i, j, 0] + shift);
                }
            }
            return output;
        }

        public Image<Gray, byte> ConvertTo8BitNormal(Image<Gray, ushort> grayImage, out double minVal, out double maxVal, out double meanIntensity)
        {
            meanIntensity = 0;
            double meanIntensity2 = 0;
            int maxPixVal = 0;
            int width = grayImage.Width;
            int height = grayImage.Height;
            ushort[,,] data = grayImage.Data;
            minVal = 65535;
            for (int i = 0; i < height; i++)
            {
                for (int j = 0; j < width; j++)
                {
                    int pixVal = (int)data[i, j, 0];
                    meanIntensity += pixVal;
                    // The sum of squares feeds the population standard deviation, computed as
                    // E[x²] minus the squared mean.
                    meanIntensity2 += (double)pixVal * pixVal;
                    if (pixVal < minVal)
                        minVal = pixVal;
                    if (pixVal >= maxPixVal)
                        maxPixVal = pixVal;
                }
            }
            double whole = width * height;
            meanIntensity /= whole;
            double stdIntensity = Math.Sqrt(meanIntensity2 / whole - meanIntensity * meanIntensity);
            // The window runs from the minimum to three standard deviations above the mean, and
            // the caller receives this value as maxVal. For min 100, mean 500 and std 200, maxVal
            // is 1100, scale is 0.255, and shift is -25.5.
            maxVal = meanIntensity + 3 * stdIntensity;
            double scale = 255 / (maxVal - minVal);
            double shift = -minVal * scale;
            Image<Gray, byte> output = new Image<Gray, byte>(width, height);
            var array2 = output.Data;
            for (int i = 0; i < height; i++)
            {
                for (int j = 0; j < width; j++)
                {
                    double val = scale * data[i, j, 0] + shift;
                    // Clamping is needed because pixels above mean + 3σ go beyond 255; in that
                    // example, pixel 1300 gives 306 and is stored as 255.
                    if (val < 0)
                        val = 0;
                    if (val > 255)
                        val = 255;
                    array2[i, j, 0] = (byte)Math.Round(val);
                }
            }
            return output;
        }

    }
}
