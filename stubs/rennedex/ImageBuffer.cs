// Stand-in for the native rennedex library (not in the repository): a packed pixel block, written
// from part 008's calls. Rows are width * channels * bytes long with no padding. A buffer built
// from a pointer borrows that memory; one the stand-in fills owns a copy and frees it on Dispose.
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace rennedex
{
    public class ImageBuffer : IDisposable
    {
        private IntPtr _data;
        private readonly bool _owned;
        private readonly Size _extents;
        private readonly Depth _depth;
        private readonly uint _numChannels;

        public ImageBuffer(IntPtr data, Size extents, Depth depth, uint numChannels)
        {
            _data = data;
            _extents = extents;
            _depth = depth;
            _numChannels = numChannels;
        }

        internal ImageBuffer(byte[] pixels, Size extents, Depth depth, uint numChannels)
            : this(IntPtr.Zero, extents, depth, numChannels)
        {
            if (pixels.Length > 0)
            {
                _data = Marshal.AllocHGlobal(pixels.Length);
                Marshal.Copy(pixels, 0, _data, pixels.Length);
                _owned = true;
            }
        }

        public bool empty()
        {
            return _extents.Width <= 0 || _extents.Height <= 0;
        }

        public Size extents()
        {
            return _extents;
        }

        public Depth depth()
        {
            return _depth;
        }

        public uint numChannels()
        {
            return _numChannels;
        }

        public IntPtr data()
        {
            return _data;
        }

        internal static int BytesOf(Depth depth)
        {
            return depth == Depth.Depth_8u ? 1 : depth == Depth.Depth_16u ? 2 : 4;
        }

        internal static double GetSample(byte[] buffer, int index, Depth depth)
        {
            switch (depth)
            {
                case Depth.Depth_8u:
                    return buffer[index];
                case Depth.Depth_16u:
                    return BitConverter.ToUInt16(buffer, index * 2);
                default:
                    return BitConverter.ToSingle(buffer, index * 4);
            }
        }

        internal static void SetSample(byte[] buffer, int index, Depth depth, double value)
        {
            switch (depth)
            {
                case Depth.Depth_8u:
                    buffer[index] = (byte)Math.Max(0, Math.Min(255, Math.Round(value)));
                    break;
                case Depth.Depth_16u:
                    var v = (ushort)Math.Max(0, Math.Min(65535, Math.Round(value)));
                    buffer[index * 2] = (byte)v;
                    buffer[index * 2 + 1] = (byte)(v >> 8);
                    break;
                default:
                    Buffer.BlockCopy(BitConverter.GetBytes((float)value), 0, buffer, index * 4, 4);
                    break;
            }
        }

        public void Dispose()
        {
            if (_owned && _data != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(_data);
            }
            _data = IntPtr.Zero;
        }
    }
}
