// Stand-in for Emgu.CV, written from the callers in parts 006, 008 and 009: Mat, a header over pixel memory
// (own unmanaged memory, a pinned managed array or memory the caller owns). ROI views share the memory of
// their parent. Plain managed loops over pointers, so it runs on x86 and Arm alike.
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using Emgu.CV.CvEnum;
using Emgu.CV.Structure;

namespace Emgu.CV
{
    /// <summary>
    /// Pixel memory shared by the Mats that view it. It is freed when the last of them is disposed, or by
    /// the finalizer when none is left.
    /// </summary>
    internal sealed class MemBlock
    {
        private IntPtr _hglobal;
        private GCHandle _pin;
        private long _bytes;
        private int _refs = 1;
        private int _freed;

        public IntPtr Ptr { get; private set; }

        public static MemBlock Allocate(long bytes)
        {
            var block = new MemBlock { _bytes = Math.Max(bytes, 1) };
            block._hglobal = Marshal.AllocHGlobal(new IntPtr(block._bytes));
            block.Ptr = block._hglobal;
            GC.AddMemoryPressure(block._bytes);
            return block;
        }

        public static MemBlock Pin(Array array)
        {
            var block = new MemBlock { _pin = GCHandle.Alloc(array, GCHandleType.Pinned) };
            block.Ptr = block._pin.AddrOfPinnedObject();
            return block;
        }

        public void AddRef() => Interlocked.Increment(ref _refs);

        public void Release()
        {
            if (Interlocked.Decrement(ref _refs) == 0)
            {
                Free();
                GC.SuppressFinalize(this);
            }
        }

        ~MemBlock()
        {
            Free();
        }

        private void Free()
        {
            if (Interlocked.Exchange(ref _freed, 1) != 0)
                return;
            if (_hglobal != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(_hglobal);
                GC.RemoveMemoryPressure(_bytes);
            }
            if (_pin.IsAllocated)
                _pin.Free();
        }
    }

    /// <summary>Reading and writing one element of any depth, with OpenCV's saturating, round-half-even cast.</summary>
    internal static unsafe class Px
    {
        public static int Size(DepthType depth)
        {
            switch (depth)
            {
                case DepthType.Cv8U:
                case DepthType.Cv8S:
                    return 1;
                case DepthType.Cv16U:
                case DepthType.Cv16S:
                    return 2;
                case DepthType.Cv32S:
                case DepthType.Cv32F:
                    return 4;
                case DepthType.Cv64F:
                    return 8;
                default:
                    throw new ArgumentException("Unsupported depth " + depth);
            }
        }

        public static double Get(byte* p, DepthType depth)
        {
            switch (depth)
            {
                case DepthType.Cv8U: return *p;
                case DepthType.Cv8S: return *(sbyte*)p;
                case DepthType.Cv16U: return *(ushort*)p;
                case DepthType.Cv16S: return *(short*)p;
                case DepthType.Cv32S: return *(int*)p;
                case DepthType.Cv32F: return *(float*)p;
                case DepthType.Cv64F: return *(double*)p;
                default: throw new ArgumentException("Unsupported depth " + depth);
            }
        }

        public static void Set(byte* p, DepthType depth, double v)
        {
            switch (depth)
            {
                case DepthType.Cv8U: *p = (byte)Saturate(v, byte.MinValue, byte.MaxValue); break;
                case DepthType.Cv8S: *(sbyte*)p = (sbyte)Saturate(v, sbyte.MinValue, sbyte.MaxValue); break;
                case DepthType.Cv16U: *(ushort*)p = (ushort)Saturate(v, ushort.MinValue, ushort.MaxValue); break;
                case DepthType.Cv16S: *(short*)p = (short)Saturate(v, short.MinValue, short.MaxValue); break;
                case DepthType.Cv32S: *(int*)p = (int)Saturate(v, int.MinValue, int.MaxValue); break;
                case DepthType.Cv32F: *(float*)p = (float)v; break;
                case DepthType.Cv64F: *(double*)p = v; break;
                default: throw new ArgumentException("Unsupported depth " + depth);
            }
        }

        private static double Saturate(double v, double min, double max)
        {
            if (double.IsNaN(v))
                return 0;
            v = Math.Round(v, MidpointRounding.ToEven);
            return v < min ? min : v > max ? max : v;
        }

        public static DepthType Of(Type elementType)
        {
            if (elementType == typeof(byte)) return DepthType.Cv8U;
            if (elementType == typeof(sbyte)) return DepthType.Cv8S;
            if (elementType == typeof(ushort)) return DepthType.Cv16U;
            if (elementType == typeof(short)) return DepthType.Cv16S;
            if (elementType == typeof(int)) return DepthType.Cv32S;
            if (elementType == typeof(float)) return DepthType.Cv32F;
            if (elementType == typeof(double)) return DepthType.Cv64F;
            throw new NotSupportedException("Unsupported element type " + elementType);
        }
    }

    /// <summary>A matrix of Rows x Cols pixels with NumberOfChannels interleaved channels of one depth.</summary>
    public unsafe class Mat : IInputOutputArray, IDisposable
    {
        private MemBlock _block;
        private IntPtr _ptr;
        private int _step;
        private int _rows;
        private int _cols;
        private DepthType _depth = DepthType.Cv8U;
        private int _channels = 1;

        /// <summary>An empty 0x0 Mat.</summary>
        public Mat()
        {
        }

        /// <summary>Allocates Rows x Cols pixels; the contents are not cleared.</summary>
        public Mat(int rows, int cols, DepthType type, int channels)
        {
            Create(rows, cols, type, channels);
        }

        public Mat(Size size, DepthType type, int channels)
            : this(size.Height, size.Width, type, channels)
        {
        }

        /// <summary>A header over memory the caller owns: no copy and no ownership.</summary>
        public Mat(int rows, int cols, DepthType type, int channels, IntPtr data, int step)
        {
            CheckType(rows, cols, type, channels);
            _rows = rows;
            _cols = cols;
            _depth = type;
            _channels = channels;
            _ptr = data;
            _step = step > 0 ? step : cols * channels * Px.Size(type);
        }

        public Mat(Size size, DepthType type, int channels, IntPtr data, int step)
            : this(size.Height, size.Width, type, channels, data, step)
        {
        }

        /// <summary>A view of a region of <paramref name="mat"/>: writes land in the parent.</summary>
        public Mat(Mat mat, Rectangle roi)
        {
            if (roi.X < 0 || roi.Y < 0 || roi.Width < 0 || roi.Height < 0
                || roi.Right > mat._cols || roi.Bottom > mat._rows)
            {
                throw new ArgumentOutOfRangeException(nameof(roi),
                    $"The region {roi} lies outside the {mat._cols}x{mat._rows} parent.");
            }
            _block = mat._block;
            _block?.AddRef();
            _rows = roi.Height;
            _cols = roi.Width;
            _depth = mat._depth;
            _channels = mat._channels;
            _step = mat._step;
            _ptr = (IntPtr)((byte*)mat._ptr + (long)roi.Y * mat._step + (long)roi.X * mat.ElementSize);
        }

        /// <summary>A header over a pinned block (an Image's Data).</summary>
        internal Mat(MemBlock block, int rows, int cols, DepthType type, int channels)
        {
            block.AddRef();
            _block = block;
            _ptr = block.Ptr;
            _rows = rows;
            _cols = cols;
            _depth = type;
            _channels = channels;
            _step = cols * channels * Px.Size(type);
        }

        public int Rows => _rows;

        public int Cols => _cols;

        public int Width => _cols;

        public int Height => _rows;

        public Size Size => new Size(_cols, _rows);

        public DepthType Depth => _depth;

        public int NumberOfChannels => _channels;

        /// <summary>Bytes per pixel, all channels.</summary>
        public int ElementSize => Px.Size(_depth) * _channels;

        public IntPtr DataPointer => _ptr;

        public bool IsEmpty => _rows == 0 || _cols == 0 || _ptr == IntPtr.Zero;

        internal int Step => _step;

        internal byte* Row(int row) => (byte*)_ptr + (long)row * _step;

        internal bool SameLayout(int rows, int cols, DepthType type, int channels)
            => _rows == rows && _cols == cols && _depth == type && _channels == channels && _ptr != IntPtr.Zero;

        /// <summary>Makes this Mat rows x cols of the type; keeps the memory (and any view) when it already is.</summary>
        internal void Create(int rows, int cols, DepthType type, int channels)
        {
            if (SameLayout(rows, cols, type, channels))
                return;
            CheckType(rows, cols, type, channels);
            ReleaseBlock();
            _rows = rows;
            _cols = cols;
            _depth = type;
            _channels = channels;
            _step = cols * channels * Px.Size(type);
            _block = MemBlock.Allocate((long)_step * rows);
            _ptr = _block.Ptr;
        }

        /// <summary>Makes this Mat a header of the same memory as <paramref name="other"/>.</summary>
        internal void ShareFrom(Mat other)
        {
            if (ReferenceEquals(other, this))
                return;
            other._block?.AddRef();
            ReleaseBlock();
            _block = other._block;
            _ptr = other._ptr;
            _step = other._step;
            _rows = other._rows;
            _cols = other._cols;
            _depth = other._depth;
            _channels = other._channels;
        }

        internal Mat Header()
        {
            var header = new Mat();
            header.ShareFrom(this);
            return header;
        }

        private static void CheckType(int rows, int cols, DepthType type, int channels)
        {
            if (rows < 0 || cols < 0)
                throw new ArgumentOutOfRangeException(nameof(rows), "Negative size");
            if (channels < 1 || channels > 4)
                throw new ArgumentOutOfRangeException(nameof(channels), "1 to 4 channels are supported");
            Px.Size(type);
        }

        /// <summary>A deep, continuous copy.</summary>
        public Mat Clone()
        {
            var copy = new Mat(_rows, _cols, _depth, _channels);
            CopyTo(copy);
            return copy;
        }

        /// <summary>
        /// Copies into <paramref name="dst"/> (a Mat, a view or an Image) when its size and type match;
        /// otherwise dst is reallocated. With a mask, only pixels whose mask value is non-zero are copied.
        /// </summary>
        public void CopyTo(IOutputArray dst, IInputArray mask = null)
        {
            var target = CvInvoke.OutputMat(dst, _rows, _cols, _depth, _channels);
            var maskMat = mask == null ? null : CvInvoke.InputMat(mask);
            int rowBytes = _cols * ElementSize;
            if (maskMat == null && !ReferenceEquals(target, this))
            {
                for (int r = 0; r < _rows; r++)
                    Buffer.MemoryCopy(Row(r), target.Row(r), rowBytes, rowBytes);
            }
            else if (maskMat != null)
            {
                int es = ElementSize;
                for (int r = 0; r < _rows; r++)
                {
                    byte* s = Row(r), d = target.Row(r), m = maskMat.Row(r);
                    for (int c = 0; c < _cols; c++)
                    {
                        if (m[c * maskMat.ElementSize] != 0)
                            Buffer.MemoryCopy(s + c * es, d + c * es, es, es);
                    }
                }
            }
            GC.KeepAlive(this);
        }

        /// <summary>Copies the raw pixel bytes, row by row, into <paramref name="data"/>.</summary>
        public void CopyTo<T>(T[] data) where T : struct
        {
            var handle = GCHandle.Alloc(data, GCHandleType.Pinned);
            try
            {
                byte* d = (byte*)handle.AddrOfPinnedObject();
                long capacity = (long)Buffer.ByteLength(data);
                int rowBytes = _cols * ElementSize;
                if ((long)rowBytes * _rows > capacity)
                    throw new ArgumentException("The array is too small for the Mat's data.");
                for (int r = 0; r < _rows; r++)
                    Buffer.MemoryCopy(Row(r), d + (long)r * rowBytes, rowBytes, rowBytes);
            }
            finally
            {
                handle.Free();
            }
        }

        /// <summary>Fills channel c of every (masked) pixel with value V_c, saturated to the depth.</summary>
        public void SetTo(MCvScalar value, IInputArray mask = null)
        {
            var maskMat = mask == null ? null : CvInvoke.InputMat(mask);
            int size = Px.Size(_depth);
            var pixel = stackalloc byte[ElementSize];
            for (int ch = 0; ch < _channels; ch++)
                Px.Set(pixel + ch * size, _depth, value[ch]);
            int es = ElementSize;
            for (int r = 0; r < _rows; r++)
            {
                byte* d = Row(r);
                byte* m = maskMat?.Row(r);
                for (int c = 0; c < _cols; c++)
                {
                    if (m == null || m[c * maskMat.ElementSize] != 0)
                        Buffer.MemoryCopy(pixel, d + c * es, es, es);
                }
            }
        }

        /// <summary>dst = saturate(this * alpha + beta) in the given depth, same size and channels.</summary>
        public void ConvertTo(IOutputArray dst, DepthType rtype, double alpha = 1, double beta = 0)
        {
            if (rtype == DepthType.Default)
                rtype = _depth;
            if (rtype == _depth && alpha == 1 && beta == 0)
            {
                CopyTo(dst);
                return;
            }
            var result = new Mat(_rows, _cols, rtype, _channels);
            int srcSize = Px.Size(_depth), dstSize = Px.Size(rtype), n = _cols * _channels;
            for (int r = 0; r < _rows; r++)
            {
                byte* s = Row(r), d = result.Row(r);
                for (int i = 0; i < n; i++)
                    Px.Set(d + i * dstSize, rtype, Px.Get(s + i * srcSize, _depth) * alpha + beta);
            }
            CvInvoke.WriteResult(dst, result);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// A new Image holding this Mat's pixels. A depth change is a saturating cast without scaling; a
        /// channel change converts 1 to 3 channels by repeating the grey value and 3 or 4 to 1 by the usual
        /// weighted sum of B, G and R. The Image never shares this Mat's memory.
        /// </summary>
        public Image<TColor, TDepth> ToImage<TColor, TDepth>(bool tryShareData = false)
            where TColor : struct, IColor
            where TDepth : new()
        {
            var image = new Image<TColor, TDepth>(_cols, _rows);
            using (var converted = CvInvoke.ConvertChannels(this, image.NumberOfChannels))
            using (var target = image.Mat)
            {
                converted.ConvertTo(target, target.Depth);
            }
            return image;
        }

        /// <summary>Writes the Mat to a file; the format follows the extension (TIFF, PNG, JPEG, BMP).</summary>
        public void Save(string fileName)
        {
            ImageFile.Write(fileName, this);
        }

        private void ReleaseBlock()
        {
            var block = _block;
            _block = null;
            _ptr = IntPtr.Zero;
            block?.Release();
        }

        /// <summary>Drops this header's hold on the memory. Calling it twice is harmless.</summary>
        public void Dispose()
        {
            ReleaseBlock();
            _rows = 0;
            _cols = 0;
        }
    }
}
