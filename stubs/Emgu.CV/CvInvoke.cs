// Stand-in for Emgu.CV, written from the callers in parts 006, 008 and 009: the CvInvoke functions they call,
// as plain loops over the pixels. Results that change a destination's size or type reallocate it; otherwise
// they are written into the destination's memory, so views and images see them.
using System.Drawing;
using System.Globalization;
using Emgu.CV.CvEnum;
using Emgu.CV.Structure;
using Emgu.CV.Util;

namespace Emgu.CV
{
    public static unsafe class CvInvoke
    {
        // ---- plumbing between the array kinds ----

        internal static Mat InputMat(IInputArray array)
        {
            switch (array)
            {
                case Mat mat:
                    return mat;
                case null:
                    throw new ArgumentNullException(nameof(array));
                case IImageArray image:
                    return image.AsMat();
                default:
                    throw new NotSupportedException("Not an image array: " + array.GetType());
            }
        }

        /// <summary>The Mat to write a rows x cols result of the type into: dst itself, reallocated if needed.</summary>
        internal static Mat OutputMat(IOutputArray dst, int rows, int cols, DepthType depth, int channels)
        {
            if (dst is Mat mat)
            {
                mat.Create(rows, cols, depth, channels);
                return mat;
            }
            var view = InputMat((IInputArray)dst);
            if (view.SameLayout(rows, cols, depth, channels))
                return view;
            if (view.Depth != depth || view.NumberOfChannels != channels)
                throw new ArgumentException($"The image cannot hold {channels} channel(s) of {depth}.");
            ((IImageArray)dst).Allocate(rows, cols);
            return ((IImageArray)dst).AsMat();
        }

        /// <summary>Writes a freshly computed result into dst (copy when the layout matches, else dst takes it).</summary>
        internal static void WriteResult(IOutputArray dst, Mat result)
        {
            if (dst is Mat mat && !mat.SameLayout(result.Rows, result.Cols, result.Depth, result.NumberOfChannels))
                mat.ShareFrom(result);
            else
                result.CopyTo(dst);
            result.Dispose();
        }

        /// <summary>A new Mat with the given channel count (BGR order for three or four channels).</summary>
        internal static Mat ConvertChannels(Mat src, int channels)
        {
            int sc = src.NumberOfChannels;
            if (sc == channels)
                return src.Header();
            var result = new Mat(src.Rows, src.Cols, src.Depth, channels);
            int size = Px.Size(src.Depth);
            DepthType d = src.Depth;
            double max = d == DepthType.Cv8U ? 255 : d == DepthType.Cv16U ? 65535 : 1;
            for (int r = 0; r < src.Rows; r++)
            {
                byte* s = src.Row(r), o = result.Row(r);
                for (int c = 0; c < src.Cols; c++, s += sc * size, o += channels * size)
                {
                    double b = Px.Get(s, d);
                    double g = sc >= 3 ? Px.Get(s + size, d) : b;
                    double red = sc >= 3 ? Px.Get(s + 2 * size, d) : b;
                    double alpha = sc == 4 ? Px.Get(s + 3 * size, d) : max;
                    if (channels == 1)
                    {
                        Px.Set(o, d, 0.114 * b + 0.587 * g + 0.299 * red);
                        continue;
                    }
                    Px.Set(o, d, b);
                    if (channels >= 2)
                        Px.Set(o + size, d, g);
                    if (channels >= 3)
                        Px.Set(o + 2 * size, d, red);
                    if (channels == 4)
                        Px.Set(o + 3 * size, d, alpha);
                }
            }
            GC.KeepAlive(src);
            return result;
        }

        /// <summary>dst = f(a, b) per element, saturated to dst's depth; all three have the same size.</summary>
        internal static void ElementWise(Mat a, Mat b, Mat dst, Func<double, double, double> f)
        {
            CheckSameSize(a, b);
            CheckSameSize(a, dst);
            int sa = Px.Size(a.Depth), sb = Px.Size(b.Depth), sd = Px.Size(dst.Depth);
            int n = a.Cols * a.NumberOfChannels;
            for (int r = 0; r < a.Rows; r++)
            {
                byte* pa = a.Row(r), pb = b.Row(r), pd = dst.Row(r);
                for (int i = 0; i < n; i++)
                    Px.Set(pd + i * sd, dst.Depth, f(Px.Get(pa + i * sa, a.Depth), Px.Get(pb + i * sb, b.Depth)));
            }
            GC.KeepAlive(a);
            GC.KeepAlive(b);
            GC.KeepAlive(dst);
        }

        private static void CheckSameSize(Mat a, Mat b)
        {
            if (a.Rows != b.Rows || a.Cols != b.Cols || a.NumberOfChannels != b.NumberOfChannels)
                throw new ArgumentException("The arrays differ in size or channel count.");
        }

        private static Mat Binary(IInputArray src1, IInputArray src2, DepthType dtype, Func<double, double, double> f)
        {
            var a = InputMat(src1);
            var b = InputMat(src2);
            var result = new Mat(a.Rows, a.Cols, dtype == DepthType.Default ? a.Depth : dtype, a.NumberOfChannels);
            ElementWise(a, b, result, f);
            return result;
        }

        // ---- files ----

        /// <summary>
        /// Reads an image file. AnyDepth keeps 16-bit and float data (otherwise 8-bit); Color gives three
        /// channels (BGR), AnyColor keeps grey or colour, neither gives one grey channel. Failure gives an
        /// empty Mat.
        /// </summary>
        public static Mat Imread(string filename, ImreadModes loadType = ImreadModes.Color)
        {
            try
            {
                var pages = ImageFile.Read(filename, true);
                if (pages.Count == 0)
                    return new Mat();
                return ImageFile.ApplyMode(pages[0], loadType);
            }
            catch (Exception)
            {
                return new Mat();
            }
        }

        /// <summary>Reads every page of a (multi-page) file; null when it cannot be read.</summary>
        public static Mat[] Imreadmulti(string filename, ImreadModes flags = ImreadModes.AnyColor)
        {
            try
            {
                var pages = ImageFile.Read(filename, false);
                if (pages.Count == 0)
                    return null;
                return pages.Select(p => ImageFile.ApplyMode(p, flags)).ToArray();
            }
            catch (Exception)
            {
                return null;
            }
        }

        // ---- geometry ----

        public static void Transpose(IInputArray src, IOutputArray dst)
        {
            var s = InputMat(src);
            var result = new Mat(s.Cols, s.Rows, s.Depth, s.NumberOfChannels);
            int es = s.ElementSize;
            for (int r = 0; r < s.Rows; r++)
            {
                byte* p = s.Row(r);
                for (int c = 0; c < s.Cols; c++)
                    Buffer.MemoryCopy(p + c * es, result.Row(c) + r * es, es, es);
            }
            WriteResult(dst, result);
            GC.KeepAlive(s);
        }

        /// <summary>Horizontal mirrors left to right, Vertical upside down, Both does both.</summary>
        public static void Flip(IInputArray src, IOutputArray dst, FlipType flipType)
        {
            var s = InputMat(src);
            var result = new Mat(s.Rows, s.Cols, s.Depth, s.NumberOfChannels);
            bool mirror = flipType != FlipType.Vertical;
            bool upsideDown = flipType != FlipType.Horizontal;
            int es = s.ElementSize;
            for (int r = 0; r < s.Rows; r++)
            {
                byte* p = s.Row(r), o = result.Row(upsideDown ? s.Rows - 1 - r : r);
                for (int c = 0; c < s.Cols; c++)
                    Buffer.MemoryCopy(p + c * es, o + (mirror ? s.Cols - 1 - c : c) * es, es, es);
            }
            WriteResult(dst, result);
            GC.KeepAlive(s);
        }

        /// <summary>
        /// Resamples to dsize, or, when dsize is empty, to the size scaled by fx and fy. Pixel centres map as
        /// (x + 0.5) * scale - 0.5; the kernels are nearest, linear, bicubic (a = -0.75) and Lanczos over 8
        /// taps; pixels beyond the border repeat the edge.
        /// </summary>
        public static void Resize(IInputArray src, IOutputArray dst, Size dsize, double fx = 0, double fy = 0,
            Inter interpolation = Inter.Linear)
        {
            var s = InputMat(src);
            int dw = dsize.Width, dh = dsize.Height;
            double scaleX, scaleY;
            if (dw <= 0 || dh <= 0)
            {
                dw = (int)Math.Round(s.Cols * fx);
                dh = (int)Math.Round(s.Rows * fy);
                scaleX = 1 / fx;
                scaleY = 1 / fy;
            }
            else
            {
                scaleX = (double)s.Cols / dw;
                scaleY = (double)s.Rows / dh;
            }
            int ch = s.NumberOfChannels, size = Px.Size(s.Depth);
            var result = new Mat(dh, dw, s.Depth, ch);
            var xTaps = Taps(s.Cols, dw, scaleX, interpolation, out var xWeights, out int nx);
            var yTaps = Taps(s.Rows, dh, scaleY, interpolation, out var yWeights, out int ny);

            // Rows resampled horizontally, kept for the ny source rows the current output row needs.
            var cacheRow = new int[ny];
            var cache = new double[ny][];
            for (int i = 0; i < ny; i++)
            {
                cacheRow[i] = -1;
                cache[i] = new double[dw * ch];
            }
            var acc = new double[dw * ch];
            for (int y = 0; y < dh; y++)
            {
                Array.Clear(acc, 0, acc.Length);
                for (int ty = 0; ty < ny; ty++)
                {
                    int sy = yTaps[y * ny + ty];
                    double wy = yWeights[y * ny + ty];
                    if (wy == 0)
                        continue;
                    int slot = sy % ny;
                    var line = cache[slot];
                    if (cacheRow[slot] != sy)
                    {
                        byte* p = s.Row(sy);
                        for (int x = 0; x < dw; x++)
                        {
                            for (int c = 0; c < ch; c++)
                            {
                                double v = 0;
                                for (int tx = 0; tx < nx; tx++)
                                {
                                    double wx = xWeights[x * nx + tx];
                                    if (wx != 0)
                                        v += wx * Px.Get(p + (xTaps[x * nx + tx] * ch + c) * size, s.Depth);
                                }
                                line[x * ch + c] = v;
                            }
                        }
                        cacheRow[slot] = sy;
                    }
                    for (int i = 0; i < acc.Length; i++)
                        acc[i] += wy * line[i];
                }
                byte* o = result.Row(y);
                for (int i = 0; i < acc.Length; i++)
                    Px.Set(o + i * size, s.Depth, acc[i]);
            }
            GC.KeepAlive(s);
            WriteResult(dst, result);
        }

        /// <summary>For each output position: the source indices (clamped) and normalised weights of its taps.</summary>
        private static int[] Taps(int srcLength, int dstLength, double scale, Inter interpolation,
            out double[] weights, out int n)
        {
            n = interpolation == Inter.Nearest ? 1 : interpolation == Inter.Linear ? 2 : interpolation == Inter.Cubic ? 4 : 8;
            var index = new int[dstLength * n];
            weights = new double[dstLength * n];
            for (int d = 0; d < dstLength; d++)
            {
                if (n == 1)
                {
                    index[d] = Math.Min((int)Math.Floor(d * scale), srcLength - 1);
                    weights[d] = 1;
                    continue;
                }
                double pos = (d + 0.5) * scale - 0.5;
                int start = (int)Math.Floor(pos);
                double t = pos - start;
                int first = -(n / 2 - 1);
                double sum = 0;
                for (int k = 0; k < n; k++)
                {
                    double w = Kernel(interpolation, first + k - t);
                    index[d * n + k] = Math.Min(Math.Max(start + first + k, 0), srcLength - 1);
                    weights[d * n + k] = w;
                    sum += w;
                }
                for (int k = 0; k < n; k++)
                    weights[d * n + k] /= sum;
            }
            return index;
        }

        private static double Kernel(Inter interpolation, double x)
        {
            x = Math.Abs(x);
            switch (interpolation)
            {
                case Inter.Linear:
                    return Math.Max(0, 1 - x);
                case Inter.Cubic:
                    const double a = -0.75;
                    if (x <= 1)
                        return ((a + 2) * x - (a + 3)) * x * x + 1;
                    if (x < 2)
                        return ((a * x - 5 * a) * x + 8 * a) * x - 4 * a;
                    return 0;
                case Inter.Lanczos4:
                    if (x < 1e-12)
                        return 1;
                    if (x >= 4)
                        return 0;
                    return 4 * Math.Sin(Math.PI * x) * Math.Sin(Math.PI * x / 4) / (Math.PI * Math.PI * x * x);
                default:
                    throw new NotSupportedException("Interpolation " + interpolation);
            }
        }

        /// <summary>Pads with a constant value: top/bottom rows and left/right columns.</summary>
        public static void CopyMakeBorder(IInputArray src, IOutputArray dst, int top, int bottom, int left, int right,
            BorderType bordertype, MCvScalar value = default)
        {
            // Only Constant padding is supported here. Any other border type throws, whereas
            // OpenCV also offers replicate, reflect and wrap borders.
            if (bordertype != BorderType.Constant)
                throw new NotSupportedException("Border type " + bordertype);
            var s = InputMat(src);
            var result = new Mat(s.Rows + top + bottom, s.Cols + left + right, s.Depth, s.NumberOfChannels);
            result.SetTo(value);
            using (var inner = new Mat(result, new Rectangle(left, top, s.Cols, s.Rows)))
                s.CopyTo(inner);
            WriteResult(dst, result);
        }

        // ---- arithmetic ----

        /// <summary>dst = saturate(src1 + src2); with a mask only masked pixels of dst change.</summary>
        public static void Add(IInputArray src1, IInputArray src2, IOutputArray dst, IInputArray mask = null,
            DepthType dtype = DepthType.Default)
        {
            var result = Binary(src1, src2, dtype, (a, b) => a + b);
            if (mask == null)
            {
                WriteResult(dst, result);
                return;
            }
            var target = OutputMat(dst, result.Rows, result.Cols, result.Depth, result.NumberOfChannels);
            result.CopyTo(target, mask);
            result.Dispose();
        }

        /// <summary>dst = saturate(src1 * alpha + src2 * beta + gamma).</summary>
        public static void AddWeighted(IInputArray src1, double alpha, IInputArray src2, double beta, double gamma,
            IOutputArray dst, DepthType dtype = DepthType.Default)
        {
            WriteResult(dst, Binary(src1, src2, dtype, (a, b) => a * alpha + b * beta + gamma));
        }

        /// <summary>dst = saturate(src1 * scale / src2), and 0 where src2 is 0 (integer depths).</summary>
        public static void Divide(IInputArray src1, IInputArray src2, IOutputArray dst, double scale = 1,
            DepthType dtype = DepthType.Default)
        {
            var depth = dtype == DepthType.Default ? InputMat(src1).Depth : dtype;
            bool integer = depth != DepthType.Cv32F && depth != DepthType.Cv64F;
            WriteResult(dst, Binary(src1, src2, dtype, (a, b) => b == 0 && integer ? 0 : a * scale / b));
        }

        /// <summary>The first minimum and maximum of a one-channel array, in row-major order.</summary>
        public static void MinMaxLoc(IInputArray arr, ref double minVal, ref double maxVal, ref Point minLoc,
            ref Point maxLoc, IInputArray mask = null)
        {
            var s = InputMat(arr);
            var m = mask == null ? null : InputMat(mask);
            bool found = false;
            // For a multi-channel input, this stub steps a whole pixel at a time and compares only
            // the first channel, whereas OpenCV's minMaxLoc rejects arrays with more than one
            // channel.
            int es = s.ElementSize;
            for (int r = 0; r < s.Rows; r++)
            {
                byte* p = s.Row(r);
                byte* pm = m?.Row(r);
                for (int c = 0; c < s.Cols; c++)
                {
                    if (pm != null && pm[c * m.ElementSize] == 0)
                        continue;
                    double v = Px.Get(p + c * es, s.Depth);
                    if (!found || v < minVal)
                    {
                        minVal = v;
                        minLoc = new Point(c, r);
                    }
                    if (!found || v > maxVal)
                    {
                        maxVal = v;
                        maxLoc = new Point(c, r);
                    }
                    found = true;
                }
            }
            if (!found)
            {
                minVal = maxVal = 0;
                minLoc = maxLoc = new Point(-1, -1);
            }
            GC.KeepAlive(s);
        }

        /// <summary>The mean of each channel over the (masked) pixels.</summary>
        public static MCvScalar Mean(IInputArray src, IInputArray mask = null)
        {
            var s = InputMat(src);
            var m = mask == null ? null : InputMat(mask);
            var sums = new double[4];
            long count = 0;
            int size = Px.Size(s.Depth), ch = s.NumberOfChannels;
            for (int r = 0; r < s.Rows; r++)
            {
                byte* p = s.Row(r);
                byte* pm = m?.Row(r);
                for (int c = 0; c < s.Cols; c++)
                {
                    if (pm != null && pm[c * m.ElementSize] == 0)
                        continue;
                    for (int k = 0; k < ch; k++)
                        sums[k] += Px.Get(p + (c * ch + k) * size, s.Depth);
                    count++;
                }
            }
            GC.KeepAlive(s);
            if (count == 0)
                return new MCvScalar(0);
            return new MCvScalar(sums[0] / count, sums[1] / count, sums[2] / count, sums[3] / count);
        }

        /// <summary>Correl: the Pearson correlation of the two arrays' elements (1 when both are flat).</summary>
        public static double CompareHist(IInputArray h1, IInputArray h2, HistogramCompMethod method)
        {
            // Only Correl is computed here; any other method throws, whereas OpenCV also
            // implements chi-square, intersection and Bhattacharyya comparisons.
            if (method != HistogramCompMethod.Correl)
                throw new NotSupportedException("Comparison " + method);
            var a = Elements(InputMat(h1));
            var b = Elements(InputMat(h2));
            if (a.Length != b.Length)
                throw new ArgumentException("The histograms differ in size.");
            double ma = a.Length == 0 ? 0 : a.Average(), mb = b.Length == 0 ? 0 : b.Average();
            double num = 0, da = 0, db = 0;
            for (int i = 0; i < a.Length; i++)
            {
                num += (a[i] - ma) * (b[i] - mb);
                da += (a[i] - ma) * (a[i] - ma);
                db += (b[i] - mb) * (b[i] - mb);
            }
            double den = Math.Sqrt(da * db);
            return den == 0 ? 1 : num / den;
        }

        private static double[] Elements(Mat m)
        {
            int n = m.Cols * m.NumberOfChannels, size = Px.Size(m.Depth);
            var values = new double[(long)m.Rows * n];
            for (int r = 0; r < m.Rows; r++)
            {
                byte* p = m.Row(r);
                for (int i = 0; i < n; i++)
                    values[(long)r * n + i] = Px.Get(p + i * size, m.Depth);
            }
            GC.KeepAlive(m);
            return values;
        }

        // ---- channels and colour ----

        /// <summary>Interleaves the planes of the vector (all the same size and depth) into dst.</summary>
        public static void Merge(IInputArrayOfArrays mv, IOutputArray dst)
        {
            var vector = (VectorOfMat)mv;
            var planes = Enumerable.Range(0, vector.Size).Select(i => vector[i]).ToList();
            if (planes.Count == 0)
                throw new ArgumentException("Nothing to merge.");
            var first = planes[0];
            int channels = planes.Sum(p => p.NumberOfChannels);
            foreach (var p in planes)
            {
                if (p.Rows != first.Rows || p.Cols != first.Cols || p.Depth != first.Depth)
                    throw new ArgumentException("The planes differ in size or depth.");
            }
            var result = new Mat(first.Rows, first.Cols, first.Depth, channels);
            int size = Px.Size(first.Depth), outStep = channels * size;
            int offset = 0;
            foreach (var p in planes)
            {
                int pes = p.ElementSize;
                for (int r = 0; r < first.Rows; r++)
                {
                    byte* s = p.Row(r), o = result.Row(r) + offset;
                    for (int c = 0; c < first.Cols; c++)
                        Buffer.MemoryCopy(s + c * pes, o + c * outStep, pes, pes);
                }
                offset += pes;
            }
            GC.KeepAlive(planes);
            WriteResult(dst, result);
        }

        /// <summary>Fills the vector with one new single-channel Mat per channel of src.</summary>
        public static void Split(IInputArray src, IOutputArray mv)
        {
            var s = InputMat(src);
            int size = Px.Size(s.Depth), ch = s.NumberOfChannels;
            var planes = new List<Mat>();
            for (int k = 0; k < ch; k++)
            {
                var plane = new Mat(s.Rows, s.Cols, s.Depth, 1);
                for (int r = 0; r < s.Rows; r++)
                {
                    byte* p = s.Row(r) + k * size, o = plane.Row(r);
                    for (int c = 0; c < s.Cols; c++)
                        Buffer.MemoryCopy(p + c * ch * size, o + c * size, size, size);
                }
                planes.Add(plane);
            }
            GC.KeepAlive(s);
            ((VectorOfMat)mv).Reset(planes);
        }

        /// <summary>dst = lut[src] for 8-bit src; a lut of as many channels as src maps each channel by its own table.</summary>
        public static void LUT(IInputArray src, IInputArray lut, IOutputArray dst)
        {
            var s = InputMat(src);
            var table = InputMat(lut);
            if (s.Depth != DepthType.Cv8U || (long)table.Rows * table.Cols != 256)
                throw new ArgumentException("LUT needs an 8-bit source and a table of 256 entries.");
            int ch = s.NumberOfChannels, tch = table.NumberOfChannels;
            if (tch != 1 && tch != ch)
                throw new ArgumentException("The table must have one channel or as many as the source.");
            var values = Elements(table);
            var result = new Mat(s.Rows, s.Cols, table.Depth, ch);
            int size = Px.Size(table.Depth);
            for (int r = 0; r < s.Rows; r++)
            {
                byte* p = s.Row(r), o = result.Row(r);
                for (int i = 0; i < s.Cols * ch; i++)
                    Px.Set(o + i * size, table.Depth, values[p[i] * tch + (tch == 1 ? 0 : i % ch)]);
            }
            GC.KeepAlive(s);
            WriteResult(dst, result);
        }

        /// <summary>Bgr2Rgb: swaps the first and third channel (three channels out).</summary>
        public static void CvtColor(IInputArray src, IOutputArray dst, ColorConversion code, int dstCn = 0)
        {
            // This stub handles only Bgr2Rgb and ignores dstCn; OpenCV supports many colour
            // conversions and honours dstCn.
            if (code != ColorConversion.Bgr2Rgb)
                throw new NotSupportedException("Colour conversion " + code);
            var s = InputMat(src);
            if (s.NumberOfChannels < 3)
                throw new ArgumentException("Bgr2Rgb needs three or four channels.");
            var result = new Mat(s.Rows, s.Cols, s.Depth, 3);
            int size = Px.Size(s.Depth), sch = s.NumberOfChannels;
            for (int r = 0; r < s.Rows; r++)
            {
                byte* p = s.Row(r), o = result.Row(r);
                for (int c = 0; c < s.Cols; c++)
                {
                    for (int k = 0; k < 3; k++)
                        Buffer.MemoryCopy(p + (c * sch + 2 - k) * size, o + (c * 3 + k) * size, size, size);
                }
            }
            GC.KeepAlive(s);
            WriteResult(dst, result);
        }

        // ---- text ----

        /// <summary>
        /// Draws text with a small stroke font of its own (digits, signs and capitals R and C; other
        /// characters as a box). org is the left end of the baseline (its bottom-left corner when
        /// bottomLeftOrigin is true and the image's origin is its bottom-left); a scale of 1 gives 9-pixel
        /// capitals.
        /// </summary>
        public static void PutText(IInputOutputArray img, string text, Point org, FontFace fontFace, double fontScale,
            MCvScalar color, int thickness = 1, LineType lineType = LineType.EightConnected, bool bottomLeftOrigin = false)
        {
            var m = InputMat(img);
            // fontFace and lineType are ignored. Glyphs come from the small StrokeFont table, not
            // OpenCV's Hershey fonts, so text size and shape differ from OpenCV, and strokes are
            // drawn as square dots with no anti-aliasing.
            double unit = 1.5 * fontScale;
            double x0 = org.X;
            foreach (char ch in text ?? string.Empty)
            {
                foreach (var stroke in StrokeFont.Glyph(ch))
                {
                    for (int i = 0; i + 1 < stroke.Length; i++)
                    {
                        var a = stroke[i];
                        var b = stroke[i + 1];
                        Func<double, int> toY = gy => (int)Math.Round(bottomLeftOrigin
                            ? org.Y + (StrokeFont.Baseline - gy) * unit
                            : org.Y - (StrokeFont.Baseline - gy) * unit);
                        DrawLine(m, (int)Math.Round(x0 + a.X * unit), toY(a.Y), (int)Math.Round(x0 + b.X * unit),
                            toY(b.Y), color, Math.Max(thickness, 1));
                    }
                }
                x0 += StrokeFont.Advance * unit;
            }
            GC.KeepAlive(m);
        }

        private static void DrawLine(Mat m, int x0, int y0, int x1, int y1, MCvScalar color, int thickness)
        {
            int dx = Math.Abs(x1 - x0), dy = -Math.Abs(y1 - y0);
            int sx = x0 < x1 ? 1 : -1, sy = y0 < y1 ? 1 : -1;
            int err = dx + dy;
            while (true)
            {
                Dot(m, x0, y0, color, thickness);
                if (x0 == x1 && y0 == y1)
                    break;
                int e2 = 2 * err;
                if (e2 >= dy)
                {
                    err += dy;
                    x0 += sx;
                }
                if (e2 <= dx)
                {
                    err += dx;
                    y0 += sy;
                }
            }
        }

        private static void Dot(Mat m, int x, int y, MCvScalar color, int thickness)
        {
            int half = (thickness - 1) / 2;
            int size = Px.Size(m.Depth), ch = m.NumberOfChannels;
            for (int py = y - half; py < y - half + thickness; py++)
            {
                if (py < 0 || py >= m.Rows)
                    continue;
                for (int px = x - half; px < x - half + thickness; px++)
                {
                    if (px < 0 || px >= m.Cols)
                        continue;
                    byte* p = m.Row(py) + px * ch * size;
                    for (int k = 0; k < ch; k++)
                        Px.Set(p + k * size, m.Depth, color[k]);
                }
            }
        }
    }

    /// <summary>A small stroke font on a 4 x 6 grid (y down, baseline at 6), as polylines.</summary>
    internal static class StrokeFont
    {
        public const double Baseline = 6;
        public const double Advance = 6;

        private static readonly Dictionary<char, string> Strokes = new Dictionary<char, string>
        {
            ['0'] = "1,0 3,0 4,1 4,5 3,6 1,6 0,5 0,1 1,0",
            ['1'] = "1,1 2,0 2,6; 1,6 3,6",
            ['2'] = "0,1 1,0 3,0 4,1 4,2 0,6 4,6",
            ['3'] = "0,0 4,0 2,2 3,2 4,3 4,5 3,6 1,6 0,5",
            ['4'] = "3,6 3,0 0,4 4,4",
            ['5'] = "4,0 0,0 0,2 3,2 4,3 4,5 3,6 1,6 0,5",
            ['6'] = "3,0 1,0 0,1 0,5 1,6 3,6 4,5 4,3 3,2 0,2",
            ['7'] = "0,0 4,0 1,6",
            ['8'] = "1,3 0,2 0,1 1,0 3,0 4,1 4,2 3,3 1,3 0,4 0,5 1,6 3,6 4,5 4,4 3,3",
            ['9'] = "4,2 3,3 1,3 0,2 0,1 1,0 3,0 4,1 4,5 3,6 1,6",
            ['.'] = "2,5 2,6",
            [','] = "2,5 2,6 1,7",
            ['-'] = "1,3 3,3",
            ['+'] = "2,1 2,5; 0,3 4,3",
            ['='] = "0,2 4,2; 0,4 4,4",
            [':'] = "2,1 2,2; 2,4 2,5",
            ['%'] = "0,6 4,0; 0,0 1,0 1,1 0,1 0,0; 3,5 4,5 4,6 3,6 3,5",
            ['R'] = "0,6 0,0 3,0 4,1 4,2 3,3 0,3; 2,3 4,6",
            ['C'] = "4,1 3,0 1,0 0,1 0,5 1,6 3,6 4,5",
            [' '] = "",
        };

        private const string Box = "0,0 4,0 4,6 0,6 0,0";

        public static IEnumerable<PointF[]> Glyph(char ch)
        {
            // Letters are upper-cased before lookup, so 'r' and 'c' draw as R and C. Any character
            // missing from the table draws as a box, whereas OpenCV's Hershey fonts render all
            // printable ASCII.
            if (!Strokes.TryGetValue(char.ToUpperInvariant(ch), out var strokes))
                strokes = Box;
            foreach (var stroke in strokes.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                yield return stroke.Trim().Split(' ')
                    .Select(p => p.Split(','))
                    .Select(p => new PointF(float.Parse(p[0], CultureInfo.InvariantCulture), float.Parse(p[1], CultureInfo.InvariantCulture)))
                    .ToArray();
            }
        }
    }
}
