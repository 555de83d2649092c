// Stand-in for Emgu.CV, written from the callers in parts 006, 008 and 009: the array interfaces, IColor,
// MCvScalar and the colour types Gray, Bgr, Rgb and Hsv.
using Emgu.CV.Structure;

namespace Emgu.CV
{
    /// <summary>Anything CvInvoke reads: a Mat, an Image or a VectorOfMat.</summary>
    public interface IInputArray
    {
    }

    /// <summary>Anything CvInvoke writes into.</summary>
    public interface IOutputArray
    {
    }

    public interface IInputOutputArray : IInputArray, IOutputArray
    {
    }

    public interface IInputArrayOfArrays : IInputArray
    {
    }

    /// <summary>A colour type: its number of channels and its value as a scalar.</summary>
    public interface IColor
    {
        int Dimension { get; }

        MCvScalar MCvScalar { get; set; }
    }
}

namespace Emgu.CV.Structure
{
    /// <summary>Up to four channel values.</summary>
    public struct MCvScalar
    {
        public double V0;
        public double V1;
        public double V2;
        public double V3;

        public MCvScalar(double v0, double v1 = 0, double v2 = 0, double v3 = 0)
        {
            V0 = v0;
            V1 = v1;
            V2 = v2;
            V3 = v3;
        }

        internal double this[int i] => i switch { 0 => V0, 1 => V1, 2 => V2, 3 => V3, _ => 0 };
    }

    public struct Gray : IColor
    {
        public Gray(double intensity)
        {
            Intensity = intensity;
        }

        public double Intensity { get; set; }

        public int Dimension => 1;

        public MCvScalar MCvScalar
        {
            get => new MCvScalar(Intensity);
            set => Intensity = value.V0;
        }
    }

    /// <summary>Three channels stored blue, green, red.</summary>
    public struct Bgr : IColor
    {
        public Bgr(double blue, double green, double red)
        {
            Blue = blue;
            Green = green;
            Red = red;
        }

        public double Blue { get; set; }
        public double Green { get; set; }
        public double Red { get; set; }

        public int Dimension => 3;

        public MCvScalar MCvScalar
        {
            get => new MCvScalar(Blue, Green, Red);
            set { Blue = value.V0; Green = value.V1; Red = value.V2; }
        }
    }

    /// <summary>Three channels stored red, green, blue.</summary>
    public struct Rgb : IColor
    {
        public Rgb(double red, double green, double blue)
        {
            Red = red;
            Green = green;
            Blue = blue;
        }

        public double Red { get; set; }
        public double Green { get; set; }
        public double Blue { get; set; }

        public int Dimension => 3;

        public MCvScalar MCvScalar
        {
            get => new MCvScalar(Red, Green, Blue);
            set { Red = value.V0; Green = value.V1; Blue = value.V2; }
        }
    }

    /// <summary>Three channels stored hue, saturation, value.</summary>
    public struct Hsv : IColor
    {
        public Hsv(double hue, double saturation, double value)
        {
            Hue = hue;
            Saturation = saturation;
            Value = value;
        }

        public double Hue { get; set; }
        public double Saturation { get; set; }
        public double Value { get; set; }

        public int Dimension => 3;

        public MCvScalar MCvScalar
        {
            get => new MCvScalar(Hue, Saturation, Value);
            set { Hue = value.V0; Saturation = value.V1; Value = value.V2; }
        }
    }
}
