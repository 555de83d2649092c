using System;
using System.Collections.Generic;
using System.IO;
using Emgu.CV;
using Emgu.CV.CvEnum;
using Emgu.CV.Structure;
using Emgu.CV.Util;
using Microsoft.Extensions.Logging;
using TalviTo.Common.Image.Core;
using TalviTo.Common.Image.Data.Enums;


namespace TalviTo.Common.Image.Processing;

/// <summary>
/// Implements the BrightField class
/// </summary>
public class BrightField
{
    #region bitMask

    //Color bitmask definition
    public bool _isBrightfield; // flag for brightfield mode
    /// <summary>
    /// LUTs are built by histogram matching against the references below, so they stay null until
    /// matching runs with references present.
    /// </summary>
    private Histogram _redLUT; //red look up table
    private Histogram _greenLUT; //green look up table
    private Histogram _blueLUT; //blue look up table
    private Histogram _blueReference; // blue reference image.
    private Histogram _greenReference; // green reference image.
    private Histogram _redReference; // red reference image.
    /// <summary>
    /// These are hue ranges on OpenCV's 8-bit hue scale of 0..179. The NORA_RED and AP_BLUE ranges
    /// are declared but not used in PickReference.
    /// </summary>
    private const int _kLowerHEColor = 135;
    private const int _kUpperHEColor = 170;
    private const int _kLowerDABColor = 110;
    private const int _kUpperDABColor = 131;
    private const int _kLowerAPBlueColor = 88;
    private const int _kUpperAPBlueColor = 106;
    private const int _kLowerNoraRedColor1 = 0;
    private const int _kUpperNoraRedColor1 = 12;
    private const int _kLowerNoraRedColor2 = 160;
    private const int _kUpperNoraRedColor2 = 180;
    private readonly ILogger<BrightField> _logger;

    /// <summary>
    /// The logger may be null; calls on it use ?. so logging is skipped when it is absent.
    /// </summary>
    public BrightField(ILogger<BrightField> logger)
    {
        _logger = logger;
    }
    public BrightField()
    {
    }

    #endregion

    /// <summary>
    /// Checks if container has valid red, green and blue references.
    /// </summary>
    /// <returns>True if valid, false otherwise.</returns>
    public bool HasReferences()
    {
        return (_blueReference != null) && (_greenReference != null) && (_redReference != null);
    }


    /// <summary>
    /// Checks if container has the LUTs defined or not.
    /// </summary>
    /// <returns></returns>
    public bool HasLUTs()
    {
        return (_blueLUT != null) && (_greenLUT != null) && (_redLUT != null);
    }

    /// <summary>
    /// Applies Histogram matching on the channelHistogram w.r.t passed channel.
    /// </summary>
    /// <param name="channelHistogram">Histogram of the image.</param>
    /// <param name="channel">Channel to apply the LUT of.</param>
    public void MatchChannelHistogram(Histogram channelHistogram, string channel)
    {
        // The channel is compared against the enum name text, such as "BLUE". An unmatched name,
        // or a missing reference for it, leaves every LUT unchanged.
        if (channel == Data.Enums.Channel.BLUE.ToString() && _blueReference != null)
        {
            _blueLUT = Histogram.GetMatchingLUT(channelHistogram, _blueReference);
        }
        else if (channel == Data.Enums.Channel.GREEN.ToString() && _greenReference != null)
        {
            _greenLUT = Histogram.GetMatchingLUT(channelHistogram, _greenReference);
        }
        else if (channel == Data.Enums.Channel.RED.ToString() && _redReference != null)
        {
            _redLUT = Histogram.GetMatchingLUT(channelHistogram, _redReference);
        }
    }
    
    /// <summary>
    /// Normalize the given RGB histograms.
    /// </summary>
    /// <param name="redHist"></param>
    /// <param name="greenHist"></param>
    /// <param name="blueHist"></param>
    public static void NormalizeRGBHistograms(Histogram redHist, Histogram greenHist, Histogram blueHist)
    {
        var maxValRed = 0d;
        var maxValGreen = 0d;
        var maxValBlue = 0d;

        // All three histograms must have at least as many bins as red, since red's length drives
        // the loop.
        for (var idx = 0; idx < redHist._data.Length; ++idx)
        {
            if (redHist._data[idx] > maxValRed)
            {
                maxValRed = redHist._data[idx];
            }

            if (greenHist._data[idx] > maxValGreen)
            {
                maxValGreen = greenHist._data[idx];
            }

            if (blueHist._data[idx] > maxValBlue)
            {
                maxValBlue = blueHist._data[idx];
            }
        }

        for (var idx = 0; idx < redHist._data.Length; ++idx)
        {
            // Scales each channel so its peak bin becomes 1024. An all-zero histogram divides by
            // zero and turns its bins into NaN.
            redHist._data[idx] = (redHist._data[idx] / maxValRed) * 1024;
            greenHist._data[idx] = (greenHist._data[idx] / maxValGreen) * 1024;
            blueHist._data[idx] = (blueHist._data[idx] / maxValBlue) * 1024;
        }
    }

    /// <summary>
    /// Builds channel (RGB) reference histograms.
    /// </summary>
    /// <param name="filename">Filename of the reference iamge</param>
    public void GetReferenceHistograms(string filename)
    {
        // Fresh histograms are created so later changes do not affect earlier reference objects.
        // If the file is missing, they stay empty rather than null.
        _blueReference = new Histogram();
        _greenReference = new Histogram();
        _redReference = new Histogram();

        // The arguments are passed as red, green, blue, the order the static overload expects.
        GetReferenceHistograms(filename, _redReference, _greenReference, _blueReference);
    }

    /// <summary>
    /// Assumes that the referenceHistograms file that is passed is generated from Fiji and ONLY has three channels.
    /// </summary>
    /// <param name="filename">Filename of the reference image.</param>
    /// <param name="redHist">Histogram of the red channel.</param>
    /// <param name="greenHist">Histogram of the red channel.</param>
    /// <param name="blueHist">Histogram of the red chanel.</param>
    public static void GetReferenceHistograms(string filename, Histogram redHist, Histogram greenHist, Histogram blueHist)
    {
        // A missing file leaves the histograms untouched, with no error.
        if (File.Exists(filename))
        {
            var refIm = new Image<Bgr, byte>(filename);
            if (refIm != null)
            {
                var channelsHere = refIm.Split();

                // The image loads as BGR, so split index 0 is blue and index 2 is red.
                blueHist.UpdateHistogram(channelsHere[0].Mat);
                greenHist.UpdateHistogram(channelsHere[1].Mat);
                redHist.UpdateHistogram(channelsHere[2].Mat);

                NormalizeRGBHistograms(redHist, greenHist, blueHist);
            }
        }
    }
    
    /// <summary>
    /// Runs the reference classification on the HSV image.
    /// </summary>
    /// <param name="image"></param>
    /// <param name="redRefHistograms"></param>
    /// <param name="greenRefHistograms"></param>
    /// <param name="blueRefHistograms"></param>
    /// <param name="logger"></param>
    public void RunReferenceClassification(Image<Hsv, byte> image,
        Dictionary<BrightFieldType, Histogram> redRefHistograms,
        Dictionary<BrightFieldType, Histogram> greenRefHistograms,
        Dictionary<BrightFieldType, Histogram> blueRefHistograms,
        ILogger logger)
    {
        // refCounts must be empty on entry, because PickReference adds its keys and throws on a
        // duplicate.
        var bfType = BrightFieldType.Unknown;
        var refCounts = new Dictionary<BrightFieldType, int>();

        //Pick the appropriate histogram to subtract based on which is more prevalent:
        PickReference(image, refCounts, out bfType, logger);
        // Logs through the instance logger, not the logger parameter, which goes only to
        // PickReference.
        _logger?.LogDebug($"BrightField Type Detected: {bfType}");

        // Old references are cleared first, so a detected type without all three entries ends with
        // no references, and matching is then skipped.
        _redReference = null;
        _greenReference = null;
        _blueReference = null;

        switch (bfType)
        {
            case BrightFieldType.HE:
                if (redRefHistograms.ContainsKey(bfType) && greenRefHistograms.ContainsKey(bfType) && blueRefHistograms.ContainsKey(bfType))
                {
                    //We want to redefine these histograms so we have a copy in the BrightField object.
                    //Previously these were being passed by reference, but if we call the user to calculate a
                    //new set of references then the previous references would stick around even if we locally create them again
                    //because they alreay exist within the container.
                    _redReference = new Histogram(redRefHistograms[bfType]._data);
                    // Each reference is rebuilt from the dictionary's data, so later replacing an
                    // entry in the dictionary does not change the reference held here.
                    _greenReference = new Histogram(greenRefHistograms[bfType]._data);
                    _blueReference = new Histogram(blueRefHistograms[bfType]._data);
                }
                break;
            case BrightFieldType.DAB:
                if (redRefHistograms.ContainsKey(bfType) && greenRefHistograms.ContainsKey(bfType) && blueRefHistograms.ContainsKey(bfType))
                {
                    //We want to redefine these histograms so we have a copy in the BrightField object.
                    //Previously these were being passed by reference, but if we call the user to calculate a
                    //new set of references then the previous references would stick around even if we locally create them again
                    //because they alreay exist within the container.
                    _redReference = new Histogram(redRefHistograms[bfType]._data);
                    _greenReference = new Histogram(greenRefHistograms[bfType]._data);
                    _blueReference = new Histogram(blueRefHistograms[bfType]._data);
                }
                break;
            case BrightFieldType.NORA_RED:
            {
                if (redRefHistograms.ContainsKey(bfType) && greenRefHistograms.ContainsKey(bfType) && blueRefHistograms.ContainsKey(bfType))
                {
                    //We want to redefine these histograms so we have a copy in the BrightField object.
                    //Previously these were being passed by reference, but if we call the user to calculate a
                    //new set of references then the previous references would stick around even if we locally create them again
                    //because they alreay exist within the container.
                    _redReference = new Histogram(redRefHistograms[bfType]._data);
                    _greenReference = new Histogram(greenRefHistograms[bfType]._data);
                    _blueReference = new Histogram(blueRefHistograms[bfType]._data);
                }
                break;
            }
            case BrightFieldType.AP_BLUE:
            {
                if (redRefHistograms.ContainsKey(bfType) && greenRefHistograms.ContainsKey(bfType) && blueRefHistograms.ContainsKey(bfType))
                {
                    //We want to redefine these histograms so we have a copy in the BrightField object.
                    //Previously these were being passed by reference, but if we call the user to calculate a
                    //new set of references then the previous references would stick around even if we locally create them again
                    //because they alreay exist within the container.
                    _redReference = new Histogram(redRefHistograms[bfType]._data);
                    _greenReference = new Histogram(greenRefHistograms[bfType]._data);
                    _blueReference = new Histogram(blueRefHistograms[bfType]._data);
                }
                break;
            }
            case BrightFieldType.Unknown:
            default:
                _redReference = null;
                _greenReference = null;
                _blueReference = null;
                break;
        }
    }

    /// <summary>
    /// Selects the appropriate brightfield type (HE, DAB, or none)
    /// more prevelant in given image.
    /// </summary>
    /// <param name="image">Given HSV image.</param>
    /// <param name="refCounts">Returns the matched count for the reference selection.</param>
    /// <param name="bfType">Brightfield type.</param>
    /// <param name="logger">Logger interface for logging messages.</param>
    public static void PickReference(Image<Hsv, byte> image, 
        Dictionary<BrightFieldType, int> refCounts, 
        out BrightFieldType bfType, ILogger logger)
    {
        // Only the hue plane is used; saturation and value play no part in the choice.
        var channelHSV = image.Split();
        bfType = BrightFieldType.Unknown;

        var dataH = channelHSV[0].Data;
        var rows = image.Height;
        var columns = image.Width;

        // Adding throws when a key already exists, so the dictionary passed in must not already
        // hold these types.
        refCounts.Add(BrightFieldType.HE, 0);
        refCounts.Add(BrightFieldType.DAB, 0);
        refCounts.Add(BrightFieldType.NORA_RED, 0);
        refCounts.Add(BrightFieldType.AP_BLUE, 0);
        refCounts.Add(BrightFieldType.Unknown, 0);

        for (var i = 0; i < rows; i++)
        {
            for (var j = 0; j < columns; j++)
            {
                var valH = dataH[i, j, 0];
                // HE is tested first, but its range (135..170) does not overlap DAB's (110..131),
                // so the order does not change the counts.
                if (valH >= _kLowerHEColor && valH <= _kUpperHEColor)
                {
                    var temp = refCounts[BrightFieldType.HE];
                    ++temp;
                    refCounts[BrightFieldType.HE] = temp;

                    continue;
                }

                if (valH >= _kLowerDABColor && valH <= _kUpperDABColor)
                {
                    var temp = refCounts[BrightFieldType.DAB];
                    ++temp;
                    refCounts[BrightFieldType.DAB] = temp;

                    continue;
                }

                // A pixel in neither range counts as Unknown; Unknown takes no part in the vote below.
                var unknownCount = refCounts[BrightFieldType.Unknown];
                ++unknownCount;
                refCounts[BrightFieldType.Unknown] = unknownCount;
            }
        }

        var maximum = 0;
        foreach (var pair in refCounts)
        {
            // A strict greater-than means a tie keeps the type seen first during enumeration. An
            // image with no pixels stays Unknown.
            if (pair.Key != BrightFieldType.Unknown && pair.Value > maximum)
            {
                maximum = pair.Value;
                bfType = pair.Key;
            }
        }

        // Check that these samples make up more than 20% of the image.
        var fRatio = 100.0 * maximum / (columns * rows);
        if (fRatio < 20.0)
        {
            bfType = BrightFieldType.Unknown;
            logger?.LogInformation($"BrightField type: {bfType} is selected");
        }
    }

    /// <summary>
    /// Given the per-channel histograms of an image, calculates the per channel LUTs
    /// to match that of the references, with special attention given to which reference to use.
    /// </summary>
    /// <param name="blueBFHistogram">Histogram of the blue brightfield image channel.</param>
    /// <param name="greenBFHistogram">Histogram of the green brightfield image channel.</param>
    /// <param name="redBFHistogram">Histogram of the red brightfield image channel.</param>
    /// <param name="debugPrint">Debug print the values in a txt file. (default value false)</param>
    private void MatchHistograms(Histogram blueBFHistogram, Histogram greenBFHistogram, Histogram redBFHistogram,
        bool debugPrint = false)
    {
        // Without references the LUTs keep their earlier values, possibly null.
        if (HasReferences())
        {
            _redLUT = Histogram.GetMatchingLUT(redBFHistogram, _redReference);
            _greenLUT = Histogram.GetMatchingLUT(greenBFHistogram, _greenReference);
            _blueLUT = Histogram.GetMatchingLUT(blueBFHistogram, _blueReference);
        }

        if (debugPrint)
        {
            var stringToPrint = "RGB input ref lut\n";
            for (int i = 0; i < 256; i++)
            {
                stringToPrint += $"{redBFHistogram._data[i]}\t{_redReference._data[i]}\t{_redLUT._data[i]}\t{greenBFHistogram._data[i]}\t{_greenReference._data[i]}\t{_greenLUT._data[i]}\t{blueBFHistogram._data[i]}\t{_blueReference._data[i]}\t{_blueLUT._data[i]}\n";
            }

            StreamWriter streamHisto = new StreamWriter(@"H:\BrightField\test\histogram.txt");
            streamHisto.WriteLine(stringToPrint);
            streamHisto.Close();
        }
    }

    /// <summary>
    /// Compares the two histograms.
    /// </summary>
    /// <param name="hist1">Histogram one.</param>
    /// <param name="hist2">Histogram two.</param>
    /// <returns></returns>
    public static double CompareHistograms(double[] hist1, double[] hist2)
    {
        // At most 256 bins are compared, the 8-bit range, and the shorter length wins when the
        // arrays differ.
        var size = Math.Min(256, Math.Min(hist1.Length, hist2.Length));


        using var data1 = new Image<Gray, float>(size, 1);
        using var data2 = new Image<Gray, float>(size, 1);
        var dataOne = data1.Data;
        var dataTwo = data2.Data;
        for (var i = 0; i < size; i++)
        {
            dataOne[0, i, 0] = (float)hist1[i];
            dataTwo[0, i, 0] = (float)hist2[i];
        }

        // Correlation lies in -1..1. Taking the absolute value ranks strong negative correlation
        // the same as strong positive.
        return Math.Abs(CvInvoke.CompareHist(data1, data2, HistogramCompMethod.Correl));
    }

    /// <summary>
    /// Pick up histogram between HE histogram and DAB histogram
    /// </summary>
    /// <param name="imHist"> image histogram </param>
    /// <param name="refHEHist">HE histogram </param>
    /// <param name="refDABHist">DAB histogram</param>
    /// <returns>The result refernece is either type1 or type2.</returns>
    public static int PickRefHistogram(double[] imHist, double[] refHEHist, double[] refDABHist)
    {
        var correlation1 = CompareHistograms(imHist, refHEHist);
        var correlation2 = CompareHistograms(imHist, refDABHist);
        // Returns 1 for HE and 0 for DAB; a tie goes to HE.
        return correlation1 >= correlation2 ? 1 : 0;
    }

    /// <summary>
    /// Implementation of the BrightFIeld : brightField in BgrImage
    /// </summary>
    /// <param name="bgrMat">Input BGR image</param>
    /// <returns>BrightField corrected BGR Image</returns>
    public Mat GetBrightField(Mat bgrMat)
    {
        //initialize user Mat(for future purposes)
        var outMat = new Mat(bgrMat.Rows, bgrMat.Cols, DepthType.Cv8U, 3);

        //get channels to determine which is predominant: HE or DAB
        var matBlue = new VectorOfMat(3);
        // The channel vector follows the BGR order, so index 0 is blue, 1 green and 2 red.
        CvInvoke.Split(bgrMat, matBlue);

        //histogram of blue, green and red channels(
        var redAdaptiveHistogram = new Histogram();
        var greenAdaptiveHistogram = new Histogram();
        var blueAdaptiveHistogram = new Histogram();

        //Update values in histogram based on the blue channel, green channel and red channel of the image.
        blueAdaptiveHistogram.UpdateHistogram(matBlue[0]);
        greenAdaptiveHistogram.UpdateHistogram(matBlue[1]);
        redAdaptiveHistogram.UpdateHistogram(matBlue[2]);

        //Normalize the blue channel, green channel and red channel.
        blueAdaptiveHistogram.Normalize();
        greenAdaptiveHistogram.Normalize();
        redAdaptiveHistogram.Normalize();

        //Match histograms of blue channel, green channel and red channel.
        MatchHistograms(blueAdaptiveHistogram, greenAdaptiveHistogram, redAdaptiveHistogram,false);
        if (!HasLUTs())
        {
            bgrMat.CopyTo(outMat);
            return outMat;
        }

        //Apply 8 bit LUT on the corresponding results.
        using var matBlue0 = _blueLUT.Apply8BitLUT(matBlue[0]);
        using var matBlue1 = _greenLUT.Apply8BitLUT(matBlue[1]);
        using var matBlue2 = _redLUT.Apply8BitLUT(matBlue[2]);
        using var matMergeIn = new VectorOfMat(matBlue0, matBlue1, matBlue2);

        //Merge all of them to take advantage of the histogram matching information.
        CvInvoke.Merge(matMergeIn, outMat);
        return outMat;
    }

    /// <summary>
    /// Applies the brightField LUTs to an image.
    /// </summary>
    /// <param name="bgrMat">BGR image.</param>
    /// <returns></returns>
    public Mat ApplyBrightFieldLUT(Mat bgrMat)
    {
        // Without all three LUTs, the input is returned as it is, not a copy, so the caller may
        // get back its own Mat.
        if (_blueLUT != null && _greenLUT != null && _redLUT != null)
        {
            //initialize user Mat(for future purposes)
            var outMat = new Mat(bgrMat.Rows, bgrMat.Cols, DepthType.Cv8U, 3);

            //get channels to determine which is predominant: HE or DAB
            var matBlue = new VectorOfMat(3);
            CvInvoke.Split(bgrMat, matBlue);

            //Apply 8 bit LUT on the corresponding results.
            using var matBlue0 = _blueLUT.Apply8BitLUT(matBlue[0]);
            using var matBlue1 = _greenLUT.Apply8BitLUT(matBlue[1]);
            using var matBlue2 = _redLUT.Apply8BitLUT(matBlue[2]);
            using var matMergeIn = new VectorOfMat(matBlue0, matBlue1, matBlue2);

            //Merge all of them to take advantage of the histogram matching information.
            CvInvoke.Merge(matMergeIn, outMat);
            return outMat;
        }

        return bgrMat;
    }

    /// <summary>
    /// Returns the Reference histogram for Red channel.
    /// </summary>
    public Histogram RedReferenceHistogram
    {
        get
        {
            return _redReference;
        }
        set
        {
            _redReference = value;
        }
    }

    /// <summary>
    /// Returns the Reference histogram for Green channel.
    /// </summary>
    public Histogram GreenReferenceHistogram
    {
        get
        {
            return _greenReference;
        }
        set
        {
            _greenReference = value;
        }
    }

    /// <summary>
    /// Returns the Reference histogram for Blue channel.
    /// </summary>
    public Histogram BlueReferenceHistogram
    {
        get
        {
            return _blueReference;
        }
        set
        {
            _blueReference = value;
        }
    }

    /// <summary>
    /// Returns the LUT for the red channel.
    /// </summary>
    public Histogram RedLUT
    {
        get
        {
            return _redLUT;
        }
        set
        {
            _redLUT = value;
        }
    }


    /// <summary>
    /// Returns the LUT for the green channel.
    /// </summary>
    public Histogram GreenLUT
    {
        get
        {
            return _greenLUT;
        }
        set
        {
            _greenLUT = value;
        }
    }

    /// <summary>
    /// Returns the LUT for the blue channel.
    /// </summary>
    public Histogram BlueLUT
    {
        get
        {
            return _blueLUT;
        }
        set
        {
            _blueLUT = value;
        }
    }
    
}
