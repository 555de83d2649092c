// Stand-in for the native rennedex library (not in the repository), written from part 008's calls:
// opens a (pyramidal) TIFF through BitMiracle.LibTiff.NET. Levels are the file's directories while
// each is smaller than the one before; with synthesizePyramid, half-size levels follow (2x2 means)
// until a level fits in one tile. Spacings are mm per pixel from the resolution tags (1 per pixel
// without them); a lower level keeps the level-0 physical size. Regions outside the image read 0.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using BitMiracle.LibTiff.Classic;

namespace rennedex
{
    public class ImageFileHandle : IDisposable
    {
        // Handle of the open file; zero when the file could not be opened.
        public IntPtr m_ImageFileHandle;

        private Tiff _tiff;
        private readonly List<Size> _levels = new List<Size>();
        private int _fileLevels;
        private Size _tile;
        private SizeF _spacing0;
        private Depth _depth;
        private int _channels;

        public ImageFileHandle(string filename, bool synthesizePyramid)
        {
            _tiff = Tiff.Open(filename, "r");
            if (_tiff == null)
            {
                return;
            }
            m_ImageFileHandle = GCHandle.ToIntPtr(GCHandle.Alloc(_tiff));

            int bits = _tiff.GetFieldDefaulted(TiffTag.BITSPERSAMPLE)[0].ToInt();
            var format = (SampleFormat)_tiff.GetFieldDefaulted(TiffTag.SAMPLEFORMAT)[0].ToInt();
            _depth = bits == 8 ? Depth.Depth_8u : bits == 16 ? Depth.Depth_16u
                : bits == 32 && format == SampleFormat.IEEEFP ? Depth.Depth_32f
                : throw new NotSupportedException("Unsupported sample format in " + filename);
            _channels = _tiff.GetFieldDefaulted(TiffTag.SAMPLESPERPIXEL)[0].ToInt();
            _tile = _tiff.IsTiled()
                ? new Size(_tiff.GetField(TiffTag.TILEWIDTH)[0].ToInt(), _tiff.GetField(TiffTag.TILELENGTH)[0].ToInt())
                : Size.Empty;
            _spacing0 = new SizeF(Spacing(TiffTag.XRESOLUTION), Spacing(TiffTag.YRESOLUTION));

            short directories = _tiff.NumberOfDirectories();
            for (short dir = 0; dir < directories; dir++)
            {
                _tiff.SetDirectory(dir);
                var size = new Size(_tiff.GetField(TiffTag.IMAGEWIDTH)[0].ToInt(), _tiff.GetField(TiffTag.IMAGELENGTH)[0].ToInt());
                if (dir > 0 && (size.Width >= _levels[dir - 1].Width || size.Height > _levels[dir - 1].Height))
                {
                    break;
                }
                _levels.Add(size);
            }
            _fileLevels = _levels.Count;

            var fit = _tile.IsEmpty ? new Size(256, 256) : _tile;
            for (var last = _levels[_levels.Count - 1];
                 synthesizePyramid && (last.Width > fit.Width || last.Height > fit.Height);
                 last = _levels[_levels.Count - 1])
            {
                _levels.Add(new Size((last.Width + 1) / 2, (last.Height + 1) / 2));
            }
        }

        private float Spacing(TiffTag tag)
        {
            var resolution = _tiff.GetField(tag);
            if (resolution == null || resolution[0].ToFloat() <= 0)
            {
                return 1F;
            }
            var unit = (ResUnit)_tiff.GetFieldDefaulted(TiffTag.RESOLUTIONUNIT)[0].ToInt();
            float mm = unit == ResUnit.CENTIMETER ? 10F : unit == ResUnit.INCH ? 25.4F : 1F;
            return mm / resolution[0].ToFloat();
        }

        public int numLevels()
        {
            return _levels.Count;
        }

        public Size extents(int level)
        {
            return _levels[level];
        }

        public Size tileSize(Size requested)
        {
            if (!_tile.IsEmpty)
            {
                return _tile;
            }
            return new Size(Math.Min(requested.Width, _levels[0].Width), Math.Min(requested.Height, _levels[0].Height));
        }

        public SizeF spacings(int level)
        {
            return new SizeF(_spacing0.Width * _levels[0].Width / _levels[level].Width,
                _spacing0.Height * _levels[0].Height / _levels[level].Height);
        }

        public ImageBuffer subImage(Rectangle region_px, int level)
        {
            return new ImageBuffer(ReadRegion(region_px, level), region_px.Size, _depth, (uint)_channels);
        }

        internal Depth PixelDepth => _depth;

        internal int Channels => _channels;

        // Reads a region of a level into packed pixels; what lies outside the level stays 0.
        internal byte[] ReadRegion(Rectangle region, int level)
        {
            if (level < 0 || level >= _levels.Count)
            {
                throw new ArgumentOutOfRangeException(nameof(level));
            }
            int pixelBytes = _channels * ImageBuffer.BytesOf(_depth);
            var result = new byte[Math.Max(0, region.Width) * Math.Max(0, region.Height) * pixelBytes];
            var inside = Rectangle.Intersect(region, new Rectangle(Point.Empty, _levels[level]));
            if (inside.Width <= 0 || inside.Height <= 0)
            {
                return result;
            }
            if (level < _fileLevels)
            {
                ReadFileRegion(region, inside, (short)level, pixelBytes, result);
            }
            else
            {
                HalveRegion(region, inside, level, result);
            }
            return result;
        }

        private void ReadFileRegion(Rectangle region, Rectangle inside, short level, int pixelBytes, byte[] result)
        {
            _tiff.SetDirectory(level);
            int rowBytes = region.Width * pixelBytes;
            if (_tiff.IsTiled())
            {
                var tile = new byte[_tiff.TileSize()];
                int tileRowBytes = _tile.Width * pixelBytes;
                for (int ty = inside.Top / _tile.Height * _tile.Height; ty < inside.Bottom; ty += _tile.Height)
                {
                    for (int tx = inside.Left / _tile.Width * _tile.Width; tx < inside.Right; tx += _tile.Width)
                    {
                        _tiff.ReadTile(tile, 0, tx, ty, 0, 0);
                        var part = Rectangle.Intersect(inside, new Rectangle(tx, ty, _tile.Width, _tile.Height));
                        for (int y = part.Top; y < part.Bottom; y++)
                        {
                            Buffer.BlockCopy(tile, (y - ty) * tileRowBytes + (part.Left - tx) * pixelBytes,
                                result, (y - region.Top) * rowBytes + (part.Left - region.Left) * pixelBytes,
                                part.Width * pixelBytes);
                        }
                    }
                }
            }
            else
            {
                var line = new byte[_tiff.ScanlineSize()];
                for (int y = inside.Top; y < inside.Bottom; y++)
                {
                    _tiff.ReadScanline(line, y);
                    Buffer.BlockCopy(line, inside.Left * pixelBytes,
                        result, (y - region.Top) * rowBytes + (inside.Left - region.Left) * pixelBytes,
                        inside.Width * pixelBytes);
                }
            }
        }

        // A synthesized level: each pixel is the mean of the (up to) 2x2 pixels below it.
        private void HalveRegion(Rectangle region, Rectangle inside, int level, byte[] result)
        {
            var below = new Rectangle(inside.X * 2, inside.Y * 2, inside.Width * 2, inside.Height * 2);
            var source = ReadRegion(below, level - 1);
            var belowSize = _levels[level - 1];
            for (int y = inside.Top; y < inside.Bottom; y++)
            {
                for (int x = inside.Left; x < inside.Right; x++)
                {
                    for (int c = 0; c < _channels; c++)
                    {
                        double sum = 0;
                        int count = 0;
                        for (int sy = 2 * y; sy < Math.Min(2 * y + 2, belowSize.Height); sy++)
                        {
                            for (int sx = 2 * x; sx < Math.Min(2 * x + 2, belowSize.Width); sx++)
                            {
                                sum += ImageBuffer.GetSample(source, ((sy - below.Y) * below.Width + sx - below.X) * _channels + c, _depth);
                                count++;
                            }
                        }
                        ImageBuffer.SetSample(result, ((y - region.Y) * region.Width + x - region.X) * _channels + c, _depth, sum / count);
                    }
                }
            }
        }

        public void Dispose()
        {
            if (m_ImageFileHandle != IntPtr.Zero)
            {
                GCHandle.FromIntPtr(m_ImageFileHandle).Free();
                m_ImageFileHandle = IntPtr.Zero;
            }
            _tiff?.Dispose();
            _tiff = null;
        }
    }
}
