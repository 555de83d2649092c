// Stand-in for Emgu.CV, written from the callers in parts 006, 008 and 009: the enums they name.
namespace Emgu.CV.CvEnum
{
    /// <summary>Element type of one channel.</summary>
    public enum DepthType
    {
        Default = -1,
        Cv8U = 0,
        Cv8S = 1,
        Cv16U = 2,
        Cv16S = 3,
        Cv32S = 4,
        Cv32F = 5,
        Cv64F = 6
    }

    /// <summary>How Imread decodes a file (flags).</summary>
    [Flags]
    public enum ImreadModes
    {
        Unchanged = -1,
        Grayscale = 0,
        Color = 1,
        AnyDepth = 2,
        AnyColor = 4
    }

    public enum Inter
    {
        Nearest = 0,
        Linear = 1,
        Cubic = 2,
        Lanczos4 = 4
    }

    public enum FlipType
    {
        Vertical = 0,
        Horizontal = 1,
        Both = -1
    }

    public enum BorderType
    {
        Constant = 0
    }

    public enum ColorConversion
    {
        Bgr2Rgb = 4
    }

    public enum FontFace
    {
        HersheyPlain = 1
    }

    public enum LineType
    {
        EightConnected = 8
    }

    public enum HistogramCompMethod
    {
        Correl = 0
    }
}
