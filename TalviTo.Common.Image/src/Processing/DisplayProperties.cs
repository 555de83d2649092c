using System;
using System.Drawing;
using Emgu.CV;
using Emgu.CV.Structure;
using TalviTo.Common.Image.Core;
using Microsoft.Extensions.Logging;

namespace TalviTo.Common.Image.Processing
{
    /// <summary>
    /// Holds per-channel intensity ranges and builds gamma lookup tables that map 16-bit
    /// intensities to 8-bit display values.
    /// </summary>
    public class DisplayProperties
    {
        /// <summary>
        /// Private copy of the caller's ranges, so later changes to the caller's array do not alter
        /// the tables built from it.
        /// </summary>
        private Range<int>[] _imageMinMax;
        private double[][] _lookupTable;
        private byte[][] _colorTable;
        // internal data range of the image
        private const int _maxIntensity = 16 * 4096;
        
        private readonly ILogger _logger;

        public DisplayProperties(ILogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Calcuate the maximum contrast for the given dataset and image.
        /// </summary>
        /// <param name="image">Full resolution image data to be scored.</param>
        /// <param name="contrastMin">Minimum intensity of the full image histogram, does not contribute to calculations.</param>
        /// <param name="maxSaturation">Maximum saturation, or maximum possible contrast. Starting point for calculations.</param>
        /// <param name="percentile">Percentile range of pixels to equate to the max contrast.</param>
        /// <returns></returns>
        public int MaxContrast( Image<Gray,ushort> image, int contrastMin, int maxSaturation, double percentile )
        {
            Histogram hist = new Histogram();
            hist.UpdateHistogram(image);

            int num_pixels = (image.Width * image.Height);

            // Number of pixels allowed above the returned limit; with percentile 0.001 and a
            // 1000x1000 image the target is 1000 pixels.
            var target = (ulong)(percentile * num_pixels);

            int returnVal = maxSaturation;
            ulong count = 0;
            // error checking values
            if (contrastMin < 0)
                contrastMin = 0;
            // Clamps to the last histogram bin so the downward scan never indexes past the
            // histogram.
            if (maxSaturation > hist._data.Length - 1)
                maxSaturation = hist._data.Length - 1;

            returnVal = maxSaturation;
            // Walks down from the saturation point adding bin counts until more than the target
            // pixels lie at or above the current intensity; if that never happens the result is
            // contrastMin.
            for ( ; returnVal > contrastMin; returnVal--)
            {
                count += (ulong)hist._data[returnVal];
                if (count > target)
                    break;
            }
            return returnVal;
        }       

        /// <summary>
        /// This function is used to calculate the color look-up table to convert 0-FFFF intensity data to an
        /// 0-FF RGB space for display on a monitor or web-browser.
        /// </summary>
        /// <param name="imageMinMax">The LUT is comprised of an array minmax values for each channel of interest.</param>
        /// <param name="bfRefMinMax">Optional to normalize brightfield relative to reference dyes, or else NULL.</param>
        public void UpdateDisplayLUT(Range<int>[] imageMinMax, Range<int>[] bfRefMinMax)
        {
            // A null range array leaves any previously built tables in place.
            if (imageMinMax == null)
                return;

            try
            {
                _imageMinMax = CloneMinMaxArray(imageMinMax); 

                // Create the min-max ranges that are used for the LUTs
                _lookupTable = new double[_imageMinMax.Length][];
                _colorTable  = new byte[_imageMinMax.Length][];

                for (int i=0 ; i<_imageMinMax.Length; i++)
                { 
                    // Inclusive range length; a maximum below the minimum ends the build, leaving
                    // this and later channels without tables.
                    int lutLength = _imageMinMax[i].Maximum - _imageMinMax[i].Minimum + 1;
                    if (lutLength <= 0)
                        return;

                    _lookupTable[i] = new double[lutLength];  
                    _colorTable[i]  = new byte[_maxIntensity];

                    for (int j=0; j<_lookupTable[i].Length; j++)
                    {
                        // Normalises 0..(max-min) to 0..1; when max equals min this divides by
                        // zero and yields NaN, which the Math.Max and Math.Min clamp below turns
                        // into 255.
                        _lookupTable[i][j] = (double)j / (double)(_imageMinMax[i].Maximum - _imageMinMax[i].Minimum);
                        // Gamma of 0.4 brightens dark values, for example 0.25 becomes about 0.57,
                        // or 146 of 255.
                        _lookupTable[i][j] = Math.Pow(_lookupTable[i][j], 0.4);
                    }

                    // The color table spans the full internal range so any ushort-derived index
                    // below 65536 can be looked up directly.
                    for (int j=0; j<_colorTable[i].Length; j++)
                    {
                        double val=0;

                        // Intensities at or above the maximum saturate to the top of the curve and
                        // those at or below the minimum map to its bottom.
                        if(j >= _imageMinMax[i].Maximum) 
                        {
                            val = _lookupTable[i][_lookupTable[i].Length-1];
                        }
                        else if(j <= _imageMinMax[i].Minimum)
                        {
                            val = _lookupTable[i][0];
                        }
                        else
                        {
                            int idx = j - _imageMinMax[i].Minimum;
                            if (idx < _lookupTable[i].Length)
                                val = _lookupTable[i][idx];
                            else
                                _logger.LogError($"Wrong index");
                        }

                        if (j < _maxIntensity)
                        {
                            // Scales 0..1 to 0..255 and clamps before the byte cast.
                            _colorTable[i][j] = (byte)(Math.Max(0,Math.Min(255,((255.0*val)))));
                        }
                    }
                }
            }
            catch (Exception e )
            {
                string error = e.Message;
                _logger.LogError(error);
            }
        }

        /// <summary>
        /// Returns the smallest and largest pixel values of the image, truncated to ushort.
        /// </summary>
        public static void ImageMinMax(Image<Gray,ushort> image, out ushort minVal, out ushort maxVal)
        {
            double indMinVal = 0, indMaxVal = 0;
            Point indMinLoc, indMaxLoc;
            indMinLoc = new Point();
            indMaxLoc = new Point();

            CvInvoke.MinMaxLoc(image, ref indMinVal, ref indMaxVal, ref indMinLoc, ref indMaxLoc);

            minVal = (ushort)indMinVal;
            maxVal = (ushort)indMaxVal;
        }

        /// <summary>
        /// Subtracts the dark image, offsets small negative minima up to zero, then divides by the
        /// flat image and scales by scalingFactor.
        /// </summary>
        public static Mat ShadingCorrections ( Mat inputMat, Image<Gray, ushort> flatImage, Image<Gray, ushort> darkImage, ushort scalingFactor )
        {
            double indMinValFF = 0, indMaxValFF = 0;
            Point indMinLocFF, indMaxLocFF;
            indMinLocFF = new Point();
            indMaxLocFF = new Point();

            // Emgu's ushort subtraction saturates at zero, so the minimum found next is normally
            // not negative.
            Image<Gray,ushort> rawImage = inputMat.ToImage<Gray, ushort>() - darkImage;

            CvInvoke.MinMaxLoc(rawImage, ref indMinValFF, ref indMaxValFF, ref indMinLocFF, ref indMaxLocFF);

            double indMinEqual = indMinValFF;
            double minElemLessThanZero = 0.0;
            if (indMinEqual < 0)
                minElemLessThanZero = indMinEqual * (double)(-1);

            // A minimum below -100 gets no offset at all, rather than a large one.
            if (indMinEqual < -100)
                minElemLessThanZero = 0;

            int width = rawImage.Width;
            int height = rawImage.Height;

            Image<Gray,ushort> corrImageMat = new Image<Gray, ushort> ( width, height );

            Image<Gray,ushort> offsetImage = (rawImage + minElemLessThanZero);

            CvInvoke.Divide(offsetImage, flatImage, corrImageMat, scalingFactor);

            // corrImageMat is not disposed because its Mat is handed to the caller.
            offsetImage.Dispose();

            return corrImageMat.Mat;
        }

        // Table look up for intensity to RGB color conversion
        private byte colorTableValue ( int index, int chIndex )
        {
            // Indexes within 0..Maximum read the table directly; negative ones clamp to entry 0
            // and larger ones clamp to the entry at Maximum.
            if ( index >= 0 && index <= (_imageMinMax[chIndex].Maximum ) )
            {
                return _colorTable[chIndex][index];
            }
            else if ( index < 0)
            {
                return _colorTable[chIndex][0];
            }
            else
            {
                return _colorTable[chIndex][(_imageMinMax[chIndex].Maximum )];
            }
        }

        /// <summary>
        /// Adjust image gamma based on the current minmax as set by the shade menu
        /// </summary>
        /// <param name="grayImage"></param>
        /// <returns></returns>
        public Mat AdjustGamma ( Image<Gray,ushort> grayImage, int chIndex )
        {
            int width = grayImage.Width;
            int height = grayImage.Height;

            Image<Gray,byte> corrImageMat = new Image<Gray, byte> ( width, height );

            ushort[,,] imageData = grayImage.Data;
            byte[,,] corrData = corrImageMat.Data;
            for(int y=0;y<height;y++)
            {
                for(int x=0;x<width;x++)
                {
                    ushort val = imageData[y, x, 0];
                    corrData[y, x, 0] = colorTableValue ( val, chIndex );
                }
            }

            return corrImageMat.Mat;
        }
        private Range<int>[] CloneMinMaxArray (Range<int>[] input)
        {
            var newOne = new Range<int>[input.Length];
            for(int i=0; i<input.Length; i++)
            {
                newOne[i] = new Range<int>{Maximum = input[i].Maximum,Minimum = input[i].Minimum}; 
            }
            return newOne;
        }
    }
}
