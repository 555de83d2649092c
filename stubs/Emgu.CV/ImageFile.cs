// Stand-in for Emgu.CV, written from the callers in parts 006, 008 and 009: reading and writing image files for
// Imread, Imreadmulti, Image(string), Mat.Save and ToBitmap. TIFF goes through BitMiracle.LibTiff.NET (8, 16 and
// 32-bit samples kept as stored), other formats through System.Drawing.
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using BitMiracle.LibTiff.Classic;
using Emgu.CV.CvEnum;

namespace Emgu.CV
{
    internal static unsafe class ImageFile
    {
        /// <summary>The pages of a file as stored: one, three (BGR) or four (BGRA) channels at the stored depth.</summary>
        public static List<Mat> Read(string fileName, bool firstOnly)
        {
            var pages = new List<Mat>();
            if (!File.Exists(fileName))
                return pages;
            string ext = Path.GetExtension(fileName).ToLowerInvariant();
            if (ext == ".tif" || ext == ".tiff")
            {
                using (var tif = Tiff.Open(fileName, "r"))
                {
                    if (tif == null)
                        return pages;
                    int count = firstOnly ? 1 : tif.NumberOfDirectories();
                    for (short page = 0; page < count; page++)
                    {
                        if (!tif.SetDirectory(page))
                            break;
                        pages.Add(ReadTiffPage(tif));
                    }
                }
                return pages;
            }
            // Every format but TIFF goes through GDI+, so the page always comes back as 8-bit BGR
            // or BGRA, even with Unchanged: a grey PNG gains channels and a 16-bit PNG loses
            // depth, whereas OpenCV keeps one channel and 16 bits. A file GDI+ cannot decode
            // throws from the Bitmap constructor, while OpenCV's imread gives an empty Mat.
            using (var bitmap = new Bitmap(fileName))
                pages.Add(FromBitmap(bitmap));
            return pages;
        }

        private static Mat ReadTiffPage(Tiff tif)
        {
            int width = tif.GetField(TiffTag.IMAGEWIDTH)[0].ToInt();
            int height = tif.GetField(TiffTag.IMAGELENGTH)[0].ToInt();
            int bits = tif.GetFieldDefaulted(TiffTag.BITSPERSAMPLE)[0].ToInt();
            int samples = tif.GetFieldDefaulted(TiffTag.SAMPLESPERPIXEL)[0].ToInt();
            var format = (SampleFormat)tif.GetFieldDefaulted(TiffTag.SAMPLEFORMAT)[0].ToInt();
            var planar = (PlanarConfig)tif.GetFieldDefaulted(TiffTag.PLANARCONFIG)[0].ToInt();
            var photometric = (Photometric)tif.GetField(TiffTag.PHOTOMETRIC)[0].ToInt();
            var compression = (Compression)tif.GetFieldDefaulted(TiffTag.COMPRESSION)[0].ToInt();

            DepthType depth;
            if (bits == 8)
                depth = format == SampleFormat.INT ? DepthType.Cv8S : DepthType.Cv8U;
            else if (bits == 16)
                depth = format == SampleFormat.INT ? DepthType.Cv16S : DepthType.Cv16U;
            else if (bits == 32)
                depth = format == SampleFormat.IEEEFP ? DepthType.Cv32F : DepthType.Cv32S;
            else if (bits == 64 && format == SampleFormat.IEEEFP)
                depth = DepthType.Cv64F;
            else
                depth = DepthType.Default;

            bool plain = depth != DepthType.Default && samples >= 1 && samples <= 4 && samples != 2
                && planar == PlanarConfig.CONTIG && compression != Compression.JPEG
                && (photometric == Photometric.MINISBLACK || (photometric == Photometric.RGB && samples >= 3));
            if (!plain)
                return ReadTiffRgba(tif, width, height);

            var mat = new Mat(height, width, depth, samples);
            int rowBytes = width * mat.ElementSize;
            if (tif.IsTiled())
            {
                int tileWidth = tif.GetField(TiffTag.TILEWIDTH)[0].ToInt();
                int tileHeight = tif.GetField(TiffTag.TILELENGTH)[0].ToInt();
                var tile = new byte[tif.TileSize()];
                int tileRowBytes = tileWidth * mat.ElementSize;
                for (int y = 0; y < height; y += tileHeight)
                {
                    for (int x = 0; x < width; x += tileWidth)
                    {
                        tif.ReadTile(tile, 0, x, y, 0, 0);
                        int copyBytes = Math.Min(tileWidth, width - x) * mat.ElementSize;
                        for (int r = 0; r < tileHeight && y + r < height; r++)
                            Marshal.Copy(tile, r * tileRowBytes, (IntPtr)(mat.Row(y + r) + x * mat.ElementSize), copyBytes);
                    }
                }
            }
            else
            {
                var line = new byte[Math.Max(tif.ScanlineSize(), rowBytes)];
                for (int r = 0; r < height; r++)
                {
                    tif.ReadScanline(line, r);
                    Marshal.Copy(line, 0, (IntPtr)mat.Row(r), rowBytes);
                }
            }
            if (photometric == Photometric.RGB)
                SwapRedBlue(mat);
            return mat;
        }

        /// <summary>Any other TIFF (palette, 1-bit, JPEG, planar ...) through LibTiff's RGBA reader, as 8-bit BGR(A).</summary>
        private static Mat ReadTiffRgba(Tiff tif, int width, int height)
        {
            var raster = new int[width * height];
            if (!tif.ReadRGBAImageOriented(width, height, raster, Orientation.TOPLEFT))
                throw new IOException("Unreadable TIFF page.");
            int samples = tif.GetFieldDefaulted(TiffTag.SAMPLESPERPIXEL)[0].ToInt();
            int channels = samples == 4 ? 4 : 3;
            var mat = new Mat(height, width, DepthType.Cv8U, channels);
            for (int r = 0; r < height; r++)
            {
                byte* o = mat.Row(r);
                for (int c = 0; c < width; c++, o += channels)
                {
                    int v = raster[r * width + c];
                    o[0] = (byte)Tiff.GetB(v);
                    o[1] = (byte)Tiff.GetG(v);
                    o[2] = (byte)Tiff.GetR(v);
                    if (channels == 4)
                        o[3] = (byte)Tiff.GetA(v);
                }
            }
            return mat;
        }

        private static void SwapRedBlue(Mat mat)
        {
            int size = Px.Size(mat.Depth), ch = mat.NumberOfChannels;
            var tmp = stackalloc byte[size];
            for (int r = 0; r < mat.Rows; r++)
            {
                byte* p = mat.Row(r);
                for (int c = 0; c < mat.Cols; c++, p += ch * size)
                {
                    Buffer.MemoryCopy(p, tmp, size, size);
                    Buffer.MemoryCopy(p + 2 * size, p, size, size);
                    Buffer.MemoryCopy(tmp, p + 2 * size, size, size);
                }
            }
        }

        private static Mat FromBitmap(Bitmap bitmap)
        {
            bool alpha = System.Drawing.Image.IsAlphaPixelFormat(bitmap.PixelFormat);
            int channels = alpha ? 4 : 3;
            var rect = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
            var data = bitmap.LockBits(rect, ImageLockMode.ReadOnly,
                alpha ? PixelFormat.Format32bppArgb : PixelFormat.Format24bppRgb);
            try
            {
                // GDI+ keeps 24 and 32 bpp pixels in B, G, R(, A) order, which is this Mat's order too.
                using (var header = new Mat(bitmap.Height, bitmap.Width, DepthType.Cv8U, channels, data.Scan0, data.Stride))
                    return header.Clone();
            }
            finally
            {
                bitmap.UnlockBits(data);
            }
        }

        /// <summary>Applies Imread's flags to a page as stored (see CvInvoke.Imread).</summary>
        public static Mat ApplyMode(Mat page, ImreadModes mode)
        {
            if (mode == ImreadModes.Unchanged)
                return page;
            int channels;
            if ((mode & ImreadModes.AnyColor) != 0)
                channels = page.NumberOfChannels == 1 ? 1 : 3;
            else if ((mode & ImreadModes.Color) != 0)
                channels = 3;
            else
                channels = 1;
            var result = CvInvoke.ConvertChannels(page, channels);
            page.Dispose();
            if ((mode & ImreadModes.AnyDepth) == 0 && result.Depth != DepthType.Cv8U)
            {
                // Without AnyDepth the data becomes 8-bit: 16-bit values keep their high byte.
                double scale = result.Depth == DepthType.Cv16U || result.Depth == DepthType.Cv16S ? 1.0 / 256 : 1;
                result.ConvertTo(result, DepthType.Cv8U, scale);
            }
            return result;
        }

        /// <summary>Writes by extension: TIFF (any depth, LZW) or, as 8-bit, PNG, JPEG and BMP.</summary>
        public static void Write(string fileName, Mat mat)
        {
            string ext = Path.GetExtension(fileName).ToLowerInvariant();
            if (ext == ".tif" || ext == ".tiff")
            {
                WriteTiff(fileName, mat);
                return;
            }
            ImageFormat format;
            if (ext == ".png")
                format = ImageFormat.Png;
            else if (ext == ".jpg" || ext == ".jpeg")
                format = ImageFormat.Jpeg;
            else if (ext == ".bmp")
                format = ImageFormat.Bmp;
            else
                throw new NotSupportedException("No writer for " + ext);
            // The bitmap is always 8-bit through a saturating cast, so a 16-bit Mat saved as PNG
            // is written with 8 bits (a value of 1000 becomes 255), whereas OpenCV writes a 16-bit
            // PNG.
            using (var bitmap = ToBitmap(mat))
                bitmap.Save(fileName, format);
        }

        private static void WriteTiff(string fileName, Mat mat)
        {
            using (var tif = Tiff.Open(fileName, "w"))
            {
                if (tif == null)
                    throw new IOException("Cannot write " + fileName);
                int ch = mat.NumberOfChannels;
                tif.SetField(TiffTag.IMAGEWIDTH, mat.Cols);
                tif.SetField(TiffTag.IMAGELENGTH, mat.Rows);
                tif.SetField(TiffTag.BITSPERSAMPLE, 8 * Px.Size(mat.Depth));
                tif.SetField(TiffTag.SAMPLESPERPIXEL, ch);
                tif.SetField(TiffTag.SAMPLEFORMAT,
                    mat.Depth == DepthType.Cv32F || mat.Depth == DepthType.Cv64F ? SampleFormat.IEEEFP
                    : mat.Depth == DepthType.Cv8S || mat.Depth == DepthType.Cv16S || mat.Depth == DepthType.Cv32S ? SampleFormat.INT
                    : SampleFormat.UINT);
                tif.SetField(TiffTag.PHOTOMETRIC, ch >= 3 ? Photometric.RGB : Photometric.MINISBLACK);
                if (ch == 4)
                    tif.SetField(TiffTag.EXTRASAMPLES, 1, new short[] { (short)ExtraSample.UNASSALPHA });
                tif.SetField(TiffTag.PLANARCONFIG, PlanarConfig.CONTIG);
                tif.SetField(TiffTag.COMPRESSION, Compression.LZW);
                tif.SetField(TiffTag.ROWSPERSTRIP, Math.Max(1, (64 * 1024) / Math.Max(1, mat.Cols * mat.ElementSize)));
                using (var rgbOrder = mat.Clone())
                {
                    if (ch >= 3)
                        SwapRedBlue(rgbOrder);
                    int rowBytes = mat.Cols * mat.ElementSize;
                    var line = new byte[rowBytes];
                    for (int r = 0; r < mat.Rows; r++)
                    {
                        Marshal.Copy((IntPtr)rgbOrder.Row(r), line, 0, rowBytes);
                        if (!tif.WriteScanline(line, r))
                            throw new IOException("Cannot write " + fileName);
                    }
                }
                tif.WriteDirectory();
            }
        }

        /// <summary>
        /// A bitmap of an 8-bit copy (saturating cast): one channel as 8 bpp indexed with a grey palette,
        /// three as 24 bpp, four as 32 bpp ARGB.
        /// </summary>
        public static Bitmap ToBitmap(Mat mat)
        {
            int ch = mat.NumberOfChannels;
            if (ch == 2)
                throw new NotSupportedException("Two-channel images have no bitmap form.");
            var format = ch == 1 ? PixelFormat.Format8bppIndexed : ch == 3 ? PixelFormat.Format24bppRgb : PixelFormat.Format32bppArgb;
            var bitmap = new Bitmap(mat.Cols, mat.Rows, format);
            if (ch == 1)
            {
                var palette = bitmap.Palette;
                for (int i = 0; i < 256; i++)
                    palette.Entries[i] = Color.FromArgb(i, i, i);
                bitmap.Palette = palette;
            }
            var data = bitmap.LockBits(new Rectangle(0, 0, mat.Cols, mat.Rows), ImageLockMode.WriteOnly, format);
            try
            {
                using (var header = new Mat(mat.Rows, mat.Cols, DepthType.Cv8U, ch, data.Scan0, data.Stride))
                    mat.ConvertTo(header, DepthType.Cv8U);
            }
            finally
            {
                bitmap.UnlockBits(data);
            }
            return bitmap;
        }
    }
}
