/*
 * Keeps an array of doubles, at least 65536 long, that serves as a histogram of pixel counts in
 * some instances and as a lookup table indexed by pixel value in others. The UpdateHistogram
 * overloads and Equalize add counts from Emgu CV images or ushort arrays into this array. The
 * static builders read one instance and return a new one whose bins hold output intensities.
 * ApplyLUT and Apply8BitLUT then map each pixel of a Mat through those bins. Counts add up across
 * calls, so a new histogram needs a new instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Emgu.CV;
using Emgu.CV.Structure;

using TalviTo.Common.Image.Data.Enums;

namespace TalviTo.Common.Image.Core
{
    /// <summary>
    /// Class to manage a histogram, Histogram can contains 65536 different values (max range of a 16 bit image)
    /// </summary>
    public class Histogram
    {
        /// <summary>
        /// Highest index accepted when counting; the default constructor allocates one more bin so
        /// each 16-bit value 0..65535 has its own slot.
        /// </summary>
        public const int _maxIntensity = 65535;
        /// <summary>
        /// Bin values
        /// </summary>
        public double[] _data;
        /// <summary>
        /// Start position for data on a 8bit image
        /// </summary>
        public int _minPosRange;
        /// <summary>
        /// Normalize Constant for data
        /// </summary>
        public const double _kNormalize = 1024;
        /// <summary>
        /// End position for data on a 8 bit image
        /// </summary>
        public int _maxPosRange = 255;
        /// <summary>
        /// Constructor
        /// </summary>
        public Histogram()
        {
            // Every bin starts at zero, so the update methods can increment it directly.
            _data = new double[_maxIntensity + 1];
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="binData"></param>
        public Histogram(float[] binData)
        {
            // With null input, _data is left null.
            if (binData != null)
            {
                // At least 65536 bins are allocated so any 16-bit value indexes in range; longer
                // inputs keep their full length, and bins past the input stay zero.
                int maxlen = Math.Max(_maxIntensity + 1, binData.Length);
                _data = new double[maxlen]; 

                // max starts at 0, so only positive values can raise it; the largest input value
                // becomes the scaling reference.
                double max = 0;
                for(int i = 0; i < binData.Length; i ++)
                {
                    if (binData[i] > max)
                    {
                        max = binData[i];
                    }
                }
                for (int i = 0; i < binData.Length; i++)
                {
                    // Scales each bin so the largest becomes _kNormalize; e.g. with max 50, a bin
                    // of 25 becomes 512. If every value is zero, max stays 0 and each bin becomes
                    // NaN.
                    _data[i] = binData[i] / max * _kNormalize;
                }
            }
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="binData"></param>
        public Histogram(double[] binData)
        {
            if (binData != null)
            {
                int maxlen = Math.Max(_maxIntensity + 1, binData.Length);
                _data = new double[maxlen]; 

                double max = 0;
                for (int i = 0; i < binData.Length; i++)
                {
                    if (binData[i] > max)
                    {
                        max = binData[i];
                    }
                }
                for (int i = 0; i < binData.Length; i++)
                {
                    // Same max-to-1024 scaling as the float[] constructor, applied to double
                    // input.
                    _data[i] = binData[i] / max * _kNormalize;
                }
            }
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="byteData"></param>
        public Histogram(byte[] byteData)
        {
            if (byteData != null)
            {
                // Each double occupies eight bytes, so the bin count is the byte length divided by
                // 8; leftover bytes are ignored and at most 65536 bins are kept.
                int count = byteData.Length / 8;
                int maxlen = Math.Min(_maxIntensity + 1, count);
                _data = new double[maxlen];
                // Copies the raw bytes in machine byte order, the same layout that ByteData
                // produces.
                Buffer.BlockCopy(byteData, 0, _data, 0, _data.Length * 8);

                // -1 marks that no nonzero bin has been found yet for that end.
                _minPosRange = -1;
                _maxPosRange = -1;
                // Just for 8 bit
                for (int i = 0; i < 256; i++)
                {
                    // Scans the first 256 bins from both ends in one loop: the first nonzero bin
                    // from the low end sets _minPosRange, and the first from the high end sets
                    // _maxPosRange. For example, nonzero bins 10..200 give 10 and 200. If all 256
                    // bins are zero, both stay -1.
                    if (_data[i] > 0 && _minPosRange == -1)
                    {
                        _minPosRange = i;
                    }
                    if (_data[255 - i] > 0 && _maxPosRange == -1)
                    {
                        _maxPosRange = 255 - i;
                    }
                }
            }
        }
        /// <summary>
        /// Get byte array from histogram
        /// </summary>
        /// <returns></returns>
        public byte[] ByteData()
        {
            // Eight bytes per bin, the inverse of the byte[] constructor.
            byte[] data = new byte[_data.Length * 8];
            Buffer.BlockCopy(_data, 0, data, 0, data.Length);
            return data;
        }
        /// <summary>
        /// Revert histogram
        /// </summary>
        /// <param name="histSrc"></param>
        /// <returns></returns>
        static public Histogram GetReverse(Histogram histSrc)
        {
            // A new 65536-bin instance receives the values mirrored, so source bin i lands at
            // 65535 - i; e.g. source bin 0 goes to bin 65535.
            Histogram histDest = new Histogram();
            for (int i = 0; i < histDest._data.Length; i++)
            {
                histDest._data[histDest._data.Length - i - 1] = histSrc._data[i];
            }
            return histDest;
        }
        /// <summary>
        /// Update Histogram from Mat
        /// </summary>
        /// <param name="InputMat"></param>
        public void UpdateHistogram(Mat InputMat)
        {
            // Conversion to an 8-bit gray image means every counted value lies in 0..255, so only
            // the first 256 bins can grow.
            var image = InputMat.ToImage<Gray, byte>();
            byte[,,] data = image.Data;
            int height = image.Height;
            int width = image.Width;
            for (int i = 0; i < height; i++)
            {
                for (int j = 0; j < width; j++)
                {
                    ushort value = data[i, j, 0];
                    if (value <= _maxIntensity)
                    {
                        _data[value]++;
                    }
                }
            }
        }       
        /// <summary>
        /// Update histogram from Mat with empty mask
        /// </summary>
        /// <param name="image"></param>
        /// <param name="mask"></param>
        public void UpdateHistogram(Image<Gray, Byte> image)
        {
            // Counts pixels exactly as the Mat overload does, but reads an existing 8-bit image
            // without converting it.
            byte[,,] data = image.Data;
            int height = image.Height;
            int width = image.Width;
            for (int i = 0; i < height; i++)
            {
                for (int j = 0; j < width; j++)
                {
                    ushort value = data[i, j, 0];
                    if (value <= _maxIntensity)
                    {
                        _data[value]++;
                    }
                }
            }
        }
        /// <summary>
        /// Update histogram from 
        /// </summary>
        /// <param name="values"></param>
        public int UpdateHistogram(ushort[] values)
        {
            // Alongside counting, this overload returns the largest value seen, or 0 for an empty
            // array.
            int maxVal = 0;
            for (int i = 0; i < values.Length; i++)
            {
                ushort val = values[i];
                if (val > maxVal)
                {
                    maxVal = (int)val;
                }
                if (val <= _maxIntensity)
                {
                    _data[val]++;
                }
            }
            return maxVal;
        }
        /// <summary>
        /// Update histogram from byte array with empty mask
        /// </summary>
        /// <param name="image"></param>
        /// <param name="mask"></param>
        public void UpdateHistogram(Emgu.CV.Image<Gray, ushort> image, Image<Gray, byte> mask, out int area)
        {
            // area counts only pixels whose mask value is nonzero, so it equals the number of
            // samples this call added. The mask is indexed with the image's coordinates, so it
            // must be at least as large as the image.
            area = 0;
            ushort[,,] data = image.Data;
            var maskData = mask.Data;
            int height = image.Height;
            int width = image.Width;
            for (int i = 0; i < height; i++)
            {
                for (int j = 0; j < width; j++)
                {
                    ushort value = data[i, j, 0];
                    if (value <= _maxIntensity && maskData[i, j, 0] > 0)
                    {
                        _data[value]++;
                        area++;
                    }
                }
            }
        }
        /// <summary>
        /// Update histogram from 16 bit image
        /// </summary>
        /// <param name="image"></param>
        public void UpdateHistogram(Emgu.CV.Image<Gray, ushort> image)
        {
            // Each 16-bit pixel value 0..65535 indexes its own bin directly.
            ushort[,,] data = image.Data;
            int height = image.Height;
            int width = image.Width;
            for (int i = 0; i < height; i++)
            {
                for (int j = 0; j < width; j++)
                {
                    ushort value = data[i, j, 0];
                    if (value <= _maxIntensity)
                    {
                        _data[value]++;
                    }
                }
            }
        }
        /// <summary>
        /// Update histogram from 8 bit image considering a mask
        /// </summary>
        /// <param name="image"></param>
        /// <param name="mask"></param>
        /// <param name="area"></param>
        public void UpdateHistogram(Emgu.CV.Image<Gray, Byte> image, Image<Gray, byte> mask, out int area)
        {
            // area counts only the pixels admitted by the mask; for a byte, value <= 255 always
            // holds, so only the mask decides which pixels are counted.
            area = 0;
            byte[,,] data = image.Data;
            var maskData = mask.Data;
            int height = image.Height;
            int width = image.Width;
            for (int i = 0; i < height; i++)
            {
                for (int j = 0; j < width; j++)
                {
                    Byte value = data[i, j, 0];
                    if (value <= 255 && maskData[i, j, 0] > 0)
                    {
                        _data[value]++;
                        area++;
                    }
                }
            }
        }
        /// <summary>
        /// Save histogram to file
        /// </summary>
        public void SaveHistogramToFile()
        {
            // Writes one "index,count" line per bin, with one decimal place, to a fixed path and
            // overwrites that file; the overload that takes a file name writes the same format.
            System.IO.StreamWriter writer = new System.IO.StreamWriter("C:\\Tempdata\\Histogram-JigOutput.txt");
            for (int i = 0; i < _data.Length; i++)
            {
                double num = _data[i];
                writer.WriteLine("{0},{1:0.0}", i, num);
            }
            writer.Close();
        }
        /// <summary>
        /// Apply LUT to a 16 bit EMGU Mat takes first 2 bytes to calculate LUT Information
        /// </summary>
        /// <param name="InputMat"></param>
        /// <returns></returns>
        public Mat ApplyLUT(Mat InputMat)
        {
            int width;
            int height;
            byte[] onPixelDataFirstChannel;
            // The converted image is disposed once its bytes are read; only the width, the height
            // and the byte array outlive the using block.
            using (Image<Gray, ushort> MyImage = InputMat.ToImage<Gray, ushort>())
            {
                width = InputMat.Width;
                height = InputMat.Height;
                onPixelDataFirstChannel = MyImage.Bytes;
            }
            byte [] fixedData = new byte[onPixelDataFirstChannel.Length];
            // Reads each pixel as two bytes, looks up its bin, truncates the bin value to ushort
            // and writes it at the same offset. For example, pixel 1000 with _data[1000] = 1234.7
            // becomes 1234.
            for(int i = 0; i < onPixelDataFirstChannel.Length; i += 2)
            {
                ushort value = BitConverter.ToUInt16(onPixelDataFirstChannel, i);
                BitConverter.GetBytes((ushort)_data[value]).CopyTo(fixedData, i);
            }
            // A new image of the same size holds the mapped bytes, and its Mat is returned.
            Image<Gray, ushort> resultImage = new Image<Gray, ushort>(width, height);
            resultImage.Bytes = fixedData;
            return resultImage.Mat;
        }
        /// <summary>
        /// Apply 8 bit LUT to a Emgu.CV.Mat
        /// </summary>
        /// <param name="InputMat"></param>
        public Mat Apply8BitLUT(Mat InputMat)
        {
            // Pixels are remapped in place inside the converted image, and that image's Mat is
            // returned.
            Image<Gray, Byte> image = InputMat.ToImage<Gray, Byte>();
            byte[,,] data = image.Data;
            int height = image.Height;
            int width = image.Width;
            for (int i = 0; i < height; i++)
            {
                for (int j = 0; j < width; j++)
                {
                    Byte value = data[i, j, 0];
                    // The cast truncates the bin value to a byte; LUTs from GetScalingLUT and
                    // GetMatchingLUT already hold values in 0..255.
                    data[i, j, 0] = (byte)_data[value];
                }
            }
            return image.Mat;
        }
        /// <summary>
        /// Save histogram to file
        /// </summary>
        public void SaveHistogramToFile(string FileName)
        {
            System.IO.StreamWriter writer = new System.IO.StreamWriter(FileName);
            for (int i = 0; i < _data.Length; i++)
            {
                double num = _data[i];
                writer.WriteLine("{0},{1:0.0}", i, num);
            }
            writer.Close();
        }
        /// <summary>
        /// Equalize an image getting its histogram
        /// </summary>
        /// <param name="image"></param>
        /// <param name="mask"></param>
        public void Equalize(Image<Gray, Byte> image)
        {
            // Adds the image's counts to whatever this instance already holds, then builds a
            // 256-entry table from those totals and rewrites the same image in place.
            byte[,,] data = image.Data;
            int height = image.Height;
            int width = image.Width;
            for (int i = 0; i < height; i++)
            {
                for (int j = 0; j < width; j++)
                {
                    ushort value = data[i, j, 0];
                    if (value <= _maxIntensity)
                    {
                        _data[value]++;
                    }
                }
            }
            
            // Square roots of the counts are used instead of raw counts, which weakens the pull of
            // dominant bins. Inner bins are counted twice and the two end bins once, so the total
            // equals the sum of the half-steps taken by the cumulative loop below, and the LUT
            // values land in 0..255.
            double totalWeight = GetWeighted(0);
            for(int i = 1; i < 255; i ++)
            {
                totalWeight += 2 * GetWeighted(i);
            }
            totalWeight += GetWeighted(255);

            double Normalizer = 255 / totalWeight;
            int[] LUT = new int[256];
            LUT[0] = 0;
            // Each inner bin adds half its weight before its LUT entry is read and half after. For
            // example, with weight 1 in every bin: total = 1 + 2*254 + 1 = 510, Normalizer = 0.5,
            // LUT[1] = round(2*0.5) = 1 and LUT[254] = round(508*0.5) = 254.
            totalWeight = GetWeighted(0);
            for (int i = 1; i < 255; i++)
            {
                double cGain = GetWeighted(i);
                totalWeight += cGain;
                LUT[i] = (int)Math.Round(totalWeight * Normalizer);
                totalWeight += cGain;
            }
            LUT[255] = 255;

            for (int i = 0; i < height; i++)
            {
                for (int j = 0; j < width; j++)
                {
                    ushort value = data[i, j, 0];
                    // value comes from a byte image, so it always falls within the 256-entry
                    // table.
                    data[i, j, 0] = (byte)LUT[value];
                }
            }
        }
        /// <summary>
        /// Get weighted Value
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private double GetWeighted(int index)
        {
            // The weight Equalize uses for a bin is the square root of its count.
            return Math.Sqrt(_data[index]);
        }
        /// <summary>
        /// Equalize a histogram
        /// </summary>
        /// <param name="hist"></param>
        /// <returns></returns>
        static public Histogram GetEqualizedHistogram(Histogram hist)
        {
            Histogram histDest = new Histogram();

            // min holds the count stored in the first nonzero bin, not that bin's index, and it is
            // subtracted from every cumulative sum.
            int min = 0;
            for (int i = 0; i < hist._data.Length; i++)
            {
                if (hist._data[i] > 0)
                {
                    min = (int)hist._data[i];
                    break;
                }
            }

            double total = 0;
            for (int i = 0; i < hist._data.Length; i++)
            {
                total += hist._data[i];
            }

            double sum = 0;
            for (int i = 0; i < hist._data.Length; i++)
            {
                sum += hist._data[i];
                if(sum > 0)
                {
                    // Maps the cumulative count into 0..65535.
                    double tval = (double)(sum - min) / (double)(total - 1);
                    // For example, with counts 2 at bin 0 and 2 at bin 1: min = 2 and total = 4,
                    // so bin 0 gets 0 and bin 1 gets 65535*2/3 = 43690. Bins before the first
                    // nonzero one stay 0, and the top bin reaches 65535 only when min is 1.
                    int val = (int)(65535.0 * tval);
                    histDest._data[i] = val;
                }
            }

            return histDest;
        }

         static public void PrintDebug(string header, Histogram hist)
        {
            for (int i = 0; i < 256; i++)
            {
            }
        }
         /// <summary>
         /// Get LUT from a source DST histogram
         /// </summary>
         /// <param name="targetHist"></param>
         /// <param name="refHist"></param>
         /// <returns></returns>
         static public Histogram GetMatchingLUT(Histogram targetHist, Histogram refHist, bool printDebug = false)
         {
             // Both histograms are turned into CDF objects, and their Data arrays are compared
             // index by index below.
             CDF targetCDF = CDF.GetCDF(targetHist);
             CDF refCDF = CDF.GetCDF(refHist);

             // When printDebug is set, the first 256 entries of both distributions are written
             // side by side with two decimals to a fixed file path.
             if(printDebug)
             {
                 string tempStr = "Target Ref CDF\n";
                 for (int i = 0; i < 256; i++)
                 {
                     tempStr += string.Format("{0:0.00}\t{1:0.00}\n", targetCDF.Data[i], refCDF.Data[i]);
                 }
                 System.IO.StreamWriter cdfWriter = new System.IO.StreamWriter("H:\\BrightField\\test\\CDF.txt");
                 cdfWriter.WriteLine(tempStr);
                 cdfWriter.Close();
             }
             Histogram matchLUT = new Histogram();
             // refIter only moves forward, so each search resumes where the previous match
             // stopped, and the resulting table never decreases.
             int refIter = 0;
             double tolerance = 0.000001;
             // For each target index, the first reference index from refIter onward whose value is
             // within 1e-6 of, or above, the target value is chosen. If none qualifies, refIter
             // keeps its previous value. For example, target 0.5 against reference values 0.2,
             // 0.4, 0.6 maps to index 2.
             for(int i = 0; i < targetCDF.Data.Length; i ++)
             {
                 double val = targetCDF.Data[i];
                 for(int j = refIter; j < refCDF.Data.Length; j ++)
                 {
                     double refVal = refCDF.Data[j];
                     bool setItem = false;
                     if(Math.Abs(val - refVal) < tolerance)
                     {
                         setItem = true;
                     }
                     else if(refVal > val)
                     {
                         setItem = true;
                     }
                     if(setItem)
                     {
                         refIter = j;
                         break;
                     }
                 }
                // The chosen index is cast to byte, which keeps only its low 8 bits, so the table
                // suits Apply8BitLUT.
                matchLUT._data[i] = (byte)refIter;             
             }
             return matchLUT;
         }
         /// <summary>
         /// Create LUT for a specified scale factor
         /// </summary>
         /// <param name="ScaleFactor"></param>
         /// <returns></returns>
         static public Histogram GetScalingLUT(double ScaleFactor)
        {
            // Bin i holds i * ScaleFactor, capped at 255 and truncated to a byte; e.g. with factor
            // 0.5, bin 100 holds 50 and bin 700 holds 255.
            Histogram hist = new Histogram();
            for(int i = 0; i< hist._data.Length; i++)
            {
                double val = i * ScaleFactor;                
                if (val > 255)
                {
                    val = 255;
                }
                hist._data[i] = (byte)val;
            }
            return hist;
        }
         /// <summary>
         /// Stretch a 8bit histogram
         /// </summary>
         /// <param name="Source"></param>
         /// <returns></returns>
         static public Histogram Stretch8BitHistogram(Histogram Source)
         {
             // Each of the 65536 output bins reads the source bin at i*255/65535, truncated (e.g.
             // i = 1000 reads bin 3). That value is scaled down by the same factor and passed
             // through float before it is stored.
             Histogram hist = new Histogram();
             double ScaleFactor = 255.0 / 65535.0;
             for (int i = 0; i < hist._data.Length; i++)
             {
                 ushort val = (ushort)(i * ScaleFactor);
                 if (val > 255)
                 {
                     val = 255;
                 }
                 hist._data[i] = (float)(Source._data[val] * ScaleFactor);                 
             }
             return hist;
         }
        /// <summary>
        /// Get maximum bin position
        /// </summary>
        /// <returns></returns>
        public ushort GetMode()
        {
            // Returns the lowest index that holds the largest positive value, or 0 when no bin is
            // above zero.
            ushort ret = 0;
            double max = 0;
            for (int i = 0; i < _data.Length; i++)
            {
                if (_data[i] > max)
                {
                    max = _data[i];
                    ret = (ushort)i;
                }
            }
            return ret;
        }
        /// <summary>
        /// Normalize histogram data
        /// </summary>
        public void Normalize()
        {
            // Rescales in place so the largest bin becomes 1024; an all-zero histogram turns into
            // NaN bins because max stays 0.
            double max = 0;
            for (int i = 0; i < _data.Length; i++)
            {
                if (_data[i] > max)
                {
                    max = _data[i];
                }
            }
            for (int i = 0; i < _data.Length; i++)
            {
                _data[i] = (_data[i] / max) * _kNormalize;
            }
        }
        /// <summary>
        /// Get median bin position
        /// </summary>
        /// <param name="binValues"></param>
        /// <param name="imageSize"></param>
        /// <returns></returns>
        static public double Median(double[] binValues, int imageSize)
        {
            // Returns the first index at which the running total of rounded bin values exceeds
            // half of imageSize. For example, bins 3, 4, 3 with imageSize 10 give center 5 and
            // totals 3 then 7, so the result is 1. Returns -1 if the total never exceeds the
            // center.
            double center = imageSize / 2.0;
            int total = 0;
            double ret = -1;
            for(int i = 0; i < binValues.Length && ret < 0; i ++)
            {
                total += (int)Math.Round(binValues[i]);
                if(total > center && ret < 0)
                {
                    ret = i;
                }
            }
            return ret;
        }
         /// <summary>
         /// Calculate maximum bin position
         /// </summary>
         /// <param name="binValues"></param>
         /// <returns></returns>
        static public int Mode(double[] binValues)
        {
            // Works like GetMode on a supplied array, but returns -1 instead of 0 when no value is
            // above zero.
            double max = 0;
            int pos = -1;
            for (int i = 0; i < binValues.Length; i++)
            {
                if (binValues[i] > max)
                {
                    max = binValues[i];
                    pos = i;
                }
            }
            return pos;
        }
    }
}
