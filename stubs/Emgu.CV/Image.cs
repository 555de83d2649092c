// Stand-in for Emgu.CV, written from the callers in parts 006, 008 and 009: Image<TColor,TDepth>, a managed
// Data[row, col, channel] array that stays pinned, so that its Mat headers read and write the same pixels.
using System.Drawing;
using Emgu.CV.CvEnum;
using Emgu.CV.Structure;

namespace Emgu.CV
{
    /// <summary>What CvInvoke needs of an Image of any type: its own Mat header and a way to resize it.</summary>
    internal interface IImageArray
    {
        Mat AsMat();

        void Allocate(int rows, int cols);
    }

    public class Image<TColor, TDepth> : IInputOutputArray, IDisposable, IImageArray
        where TColor : struct, IColor
        where TDepth : new()
    {
        private static readonly int Channels = new TColor().Dimension;
        private static readonly DepthType ElementDepth = Px.Of(typeof(TDepth));

        private TDepth[,,] _data;
        private MemBlock _block;
        private Mat _view;

        /// <summary>A zero-filled image.</summary>
        public Image(int width, int height)
        {
            Allocate(height, width);
        }

        /// <summary>An image filled with <paramref name="value"/>.</summary>
        public Image(int width, int height, TColor value)
            : this(width, height)
        {
            AsMat().SetTo(value.MCvScalar);
        }

        /// <summary>Loads a file and converts it to this image's colour and depth.</summary>
        public Image(string fileName)
        {
            using (var mat = CvInvoke.Imread(fileName, Channels == 1 ? ImreadModes.AnyDepth : ImreadModes.Color | ImreadModes.AnyDepth))
            {
                if (mat.IsEmpty)
                    throw new ArgumentException("Unable to load the image " + fileName);
                Allocate(mat.Rows, mat.Cols);
                using (var converted = CvInvoke.ConvertChannels(mat, Channels))
                {
                    converted.ConvertTo(AsMat(), ElementDepth);
                }
            }
        }

        /// <summary>The pixels as [row, column, channel]; writes show through every Mat of this image.</summary>
        public TDepth[,,] Data => _data;

        public int Width => _data.GetLength(1);

        public int Height => _data.GetLength(0);

        internal int NumberOfChannels => Channels;

        /// <summary>The raw pixel bytes, row-major. Get returns a copy; set copies the bytes in.</summary>
        public byte[] Bytes
        {
            get
            {
                var bytes = new byte[Buffer.ByteLength(_data)];
                Buffer.BlockCopy(_data, 0, bytes, 0, bytes.Length);
                return bytes;
            }
            set
            {
                Buffer.BlockCopy(value, 0, _data, 0, Math.Min(value.Length, Buffer.ByteLength(_data)));
            }
        }

        /// <summary>
        /// A new Mat header over Data. It keeps the pinned array alive on its own, so it stays valid after
        /// the image is dropped or disposed.
        /// </summary>
        public Mat Mat => new Mat(_block ?? (_block = MemBlock.Pin(_data)), Height, Width, ElementDepth, Channels);

        /// <summary>One single-channel copy per channel.</summary>
        public Image<Gray, TDepth>[] Split()
        {
            var planes = new Image<Gray, TDepth>[Channels];
            int rows = Height, cols = Width;
            for (int ch = 0; ch < Channels; ch++)
            {
                var plane = new Image<Gray, TDepth>(cols, rows);
                var d = plane.Data;
                for (int r = 0; r < rows; r++)
                    for (int c = 0; c < cols; c++)
                        d[r, c, 0] = _data[r, c, ch];
                planes[ch] = plane;
            }
            return planes;
        }

        /// <summary>
        /// A System.Drawing bitmap: one channel gives 8 bpp indexed with a grey palette, three give 24 bpp
        /// (an Rgb image is swapped to the bitmap's BGR order). Other depths are cast to bytes, saturated.
        /// </summary>
        public Bitmap ToBitmap()
        {
            using (var mat = Mat)
            {
                if (typeof(TColor) == typeof(Rgb))
                {
                    using (var bgr = new Mat())
                    {
                        CvInvoke.CvtColor(mat, bgr, ColorConversion.Bgr2Rgb);
                        return ImageFile.ToBitmap(bgr);
                    }
                }
                return ImageFile.ToBitmap(mat);
            }
        }

        /// <summary>Per-element difference, saturated (unsigned values stop at 0).</summary>
        public static Image<TColor, TDepth> operator -(Image<TColor, TDepth> image1, Image<TColor, TDepth> image2)
        {
            var result = new Image<TColor, TDepth>(image1.Width, image1.Height);
            CvInvoke.ElementWise(image1.AsMat(), image2.AsMat(), result.AsMat(), (a, b) => a - b);
            return result;
        }

        /// <summary>Adds a value to every element, saturated.</summary>
        public static Image<TColor, TDepth> operator +(Image<TColor, TDepth> image, double value)
        {
            var result = new Image<TColor, TDepth>(image.Width, image.Height);
            CvInvoke.ElementWise(image.AsMat(), image.AsMat(), result.AsMat(), (a, _) => a + value);
            return result;
        }

        /// <summary>The image's own Mat header, for CvInvoke; it lives as long as the image.</summary>
        internal Mat AsMat()
        {
            return _view ?? (_view = Mat);
        }

        /// <summary>Replaces Data with a zero-filled array of the given size.</summary>
        internal void Allocate(int rows, int cols)
        {
            _view?.Dispose();
            _view = null;
            _block?.Release();
            _data = new TDepth[rows, cols, Channels];
            _block = MemBlock.Pin(_data);
        }

        Mat IImageArray.AsMat() => AsMat();

        void IImageArray.Allocate(int rows, int cols) => Allocate(rows, cols);

        public void Dispose()
        {
            _view?.Dispose();
            _view = null;
            var block = _block;
            _block = null;
            block?.Release();
        }
    }
}
