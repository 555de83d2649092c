using System;
using System.Drawing;
using System.IO;
using Emgu.CV;
using Emgu.CV.CvEnum;
using Emgu.CV.Structure;
using Emgu.CV.Util;

namespace TalviTo.Common.Image.Processing;

public class ImageIO
{
    /// <summary>
    /// Opens an image. 
    /// </summary>
    /// <param name="filename"> File to open </param>
    /// <param name="success">Reference to a bool file that sohuld be updated by this function to determine if successs.</param>
    /// <returns> Returns the image</returns>
    public static Emgu.CV.Image<Gray, ushort> OpenImage(string filename, out bool success)
    {
        // A file that exists but cannot be decoded still reports success.
        success = false;
        if (File.Exists(filename))
        {
            success = true;
            // AnyDepth keeps 16-bit data, which is then converted to single-channel 16-bit.
            return CvInvoke.Imread(filename, ImreadModes.AnyDepth).ToImage<Gray, ushort>();
        }

        return null;
    }

    /// <summary>
    /// Opens an image as Mat.
    /// </summary>
    /// <param name="filename">Filename of the image.</param>
    /// <returns></returns>
    public static Mat OpenMat(string filename)
    {
        // No existence check; a missing or unreadable file gives an empty Mat rather than an
        // error.
        return CvInvoke.Imread(filename, ImreadModes.AnyDepth);
    }

    /// <summary>
    /// Given the processed and dewarped stack image, creates a composite and
    /// outputs it.
    /// </summary>
    /// <param name="stackMat">Stacked image.</param>
    /// <param name="greenIndex">Predominant Green channel (default 0)</param>
    /// <param name="redIndex">Predominant red channel (default 1)</param>
    /// <returns></returns>
    public static Emgu.CV.Image<Bgr, byte> CreateComposite(Mat[] stackMat, int greenIndex = 0, int redIndex = 1)
    {
        //create new composite image
        Emgu.CV.Image<Gray, byte> chanBlue = null;
        Emgu.CV.Image<Gray, byte> chanRed = null;

        var itype = new ImageTypeHelper();
        if (stackMat == null || stackMat.Length == 0)
        {
            Console.WriteLine("Incorrect stack images");
            return null;
        }

        // The green channel's size sets the size of any zero-filled channels below, so all inputs
        // must match it for Merge to work.
        var chanGreen = itype.ConvertTo8Bit(stackMat[greenIndex]);
        var width = chanGreen.Width;
        var height = chanGreen.Height;

        // With two or more images, redIndex must be a valid index; the defaults assume green at 0
        // and red at 1.
        if (stackMat.Length >= 2) //red channel
        {
            chanRed = itype.ConvertTo8Bit(stackMat[redIndex]);
        }
        else
        {
            chanRed = new Emgu.CV.Image<Gray, byte>(width, height, new Gray(0));
        }

        // Blue is always taken from index 2, whatever greenIndex and redIndex are.
        if (stackMat.Length >= 3) //blue channel
        {
            chanBlue = itype.ConvertTo8Bit(stackMat[2]);
        }
        else
        {
            chanBlue = new Emgu.CV.Image<Gray, byte>(width, height, new Gray(0));
        }

        //create composite image
        using var sourceAll = new VectorOfMat();
        // The push order is blue, green, red, matching the Bgr layout of the result.
        sourceAll.Push(chanBlue.Mat);
        sourceAll.Push(chanGreen.Mat);
        sourceAll.Push(chanRed.Mat);

        var destImage = new Emgu.CV.Image<Bgr, byte>(chanBlue.Width, chanBlue.Height);
        CvInvoke.Merge(sourceAll, destImage);

        return destImage;
    }

    /// <summary>
    /// Writes values and predictions after the initial prediction on the input image.
    /// </summary>
    /// <param name="mat">Input matrix.</param>
    /// <param name="values">2d array of values or predictions.</param>
    /// <param name="xGridSize">Grid size in X.</param>
    /// <param name="yGridSize">Grid size in Y.</param>
    /// <param name="xOffset">X offset.</param>
    /// <param name="yOffset">Y offset.</param>
    /// <param name="resMat">Resultant matrix.</param>
    public static void DisplayValues(Mat mat, double[,] values, int xGridSize, int yGridSize, int xOffset, int yOffset, out Mat resMat)
    {
        // values is indexed [row, column], so dimension 1 is the X count and dimension 0 the Y
        // count.
        var xGridNum = values.GetLength(1);
        var yGridNum = values.GetLength(0);
        // 65535 is full white for 16-bit images; on 8-bit Mats it saturates to 255.
        var col = new MCvScalar(65535, 65535, 65535);

        // The clone leaves the input Mat unchanged.
        resMat = mat.Clone();


        for (var i = 0; i < yGridNum; ++i)
        {
            for (var j = 0; j < xGridNum; ++j)
            {
                // Get upper left corner of this sub-region and scale to actual image coordinate
                var xCoord = j * xGridSize + xOffset;
                var yCoord = i * yGridSize + yOffset;

                //adjust text position:
                var pStart = new Point(xCoord + xGridSize / 4, yCoord + yGridSize / 2);
                var text = $"{values[i, j]:0.0}";
                CvInvoke.PutText(resMat, text, pStart, FontFace.HersheyPlain, 3, col, 3);
            }
        }
    }

    /// <summary>
    /// Utility function to print percentages on corresponding grid spaces on the matrix.
    /// </summary>
    /// <param name="mat">Incoming matrix</param>
    /// <param name="values">Values or predictions matrix</param>
    /// <param name="xGridSize">X grid size</param>
    /// <param name="yGridSize">Y grid size</param>
    /// <param name="xOffset">X pixel offset</param>
    /// <param name="yOffset">Y pixel offset</param>
    /// <param name="resMat">Resultant matrix</param>
    public static void DisplayPercentages(Mat mat, double[,] values, int xGridSize, int yGridSize, int xOffset, int yOffset, out Mat resMat)
    {
        var xGridNum = values.GetLength(1);
        var yGridNum = values.GetLength(0);
        var col = new MCvScalar(65535, 65535, 65535);

        resMat = mat.Clone();


        for (var i = 0; i < yGridNum; ++i)
        {
            for (var j = 0; j < xGridNum; ++j)
            {
                // Get upper left corner of this sub-region and scale to actual image coordinate
                var xCoord = j * xGridSize + xOffset;
                var yCoord = i * yGridSize + yOffset;

                //adjust text position:
                var pStart = new Point(xCoord + xGridSize / 4, yCoord + yGridSize / 2);
                var text = $"{values[i, j]:0.0}%";
                CvInvoke.PutText(resMat, text, pStart, FontFace.HersheyPlain, 3, col, 3);
            }
        }
    }
}
