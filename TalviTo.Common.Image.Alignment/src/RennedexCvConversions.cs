using System;
using System.Drawing;
using Emgu.CV;
using Emgu.CV.CvEnum;
using TalviTo.Common.Image;

namespace TalviTo.Common.Image.Alignment
{
    public sealed class RennedexCvConversions
    {
        public static Emgu.CV.CvEnum.DepthType ToCvDepth(rennedex.Depth rennedexDepth)
        {
            switch (rennedexDepth)
            {
                case rennedex.Depth.Depth_8u:
                    return Emgu.CV.CvEnum.DepthType.Cv8U;
                case rennedex.Depth.Depth_16u:
                    return Emgu.CV.CvEnum.DepthType.Cv16U;
                case rennedex.Depth.Depth_32f:
                    return Emgu.CV.CvEnum.DepthType.Cv32F;
                default:
                    throw new ArgumentException("Unknown depth type.");
            }
        }

        public static rennedex.Depth ToRennedexDepth(Emgu.CV.CvEnum.DepthType depth)
        {
            switch (depth)
            {
                case Emgu.CV.CvEnum.DepthType.Cv8U:
                    return rennedex.Depth.Depth_8u;
                case Emgu.CV.CvEnum.DepthType.Cv16U:
                    return rennedex.Depth.Depth_16u;
                case Emgu.CV.CvEnum.DepthType.Cv32F:
                    return rennedex.Depth.Depth_32f;
                default:
                    throw new ArgumentException("Unknown depth type.");
            }
        }

        public static int ToCvBytes(rennedex.Depth rennedexDepth)
        {
            switch (rennedexDepth)
            {
                case rennedex.Depth.Depth_8u:
                    return 1;
                case rennedex.Depth.Depth_16u:
                    return 2;
                case rennedex.Depth.Depth_32f:
                    return 4;
                default:
                    throw new ArgumentException("Unknown depth type.");
            }
        }

        /// <summary>
        /// Returns null for an empty buffer or a null data pointer; otherwise the result is an
        /// independent copy.
        /// </summary>
        public static Mat? ToCvMat(rennedex.ImageBuffer image_buffer)
        {
            if (image_buffer.empty() || image_buffer.data() == IntPtr.Zero)
            {
                return null;
            }

            var size = image_buffer.extents();
            var depth = ToCvDepth(image_buffer.depth());
            var bytes = ToCvBytes(image_buffer.depth());

            // rowSize = width * num_channels * bytes
            var rowSize = (int)(size.Width * image_buffer.numChannels() * bytes);

            // size = number of rows (height)
            // depth = byte depth (unsigned 8-bit, 16-bit, 32-bit float)
            // channels = image number of channels
            // data = pointer to the head of the consecutive buffer.
            //    (rennedex) packding = num channels * width * bytes/channel
            // row size = length of each row in bytes
            return new Mat(size,
           depth,
           (int)image_buffer.numChannels(),
           image_buffer.data(),
           rowSize).Clone();
        }

        /// <summary>
        /// The buffer wraps cv_mat's memory without copying, so cv_mat must stay alive and
        /// unchanged while the buffer is used.
        /// </summary>
        public static rennedex.ImageBuffer ToRennedexImageBuffer(Emgu.CV.Mat cv_mat) 
        {
            // size = number of rows (height)
            // depth = byte depth (unsigned 8-bit, 16-bit, 32-bit float)
            // channels = image number of channels
            // data = pointer to the head of the consecutive buffer.
            //    (rennedex) packding = num channels * width * bytes/channel

            var size = new Size(cv_mat.Cols, cv_mat.Rows);
            // Only 8U, 16U and 32F are accepted; any other Mat depth throws.
            var depth = ToRennedexDepth(cv_mat.Depth);
            var num_channels = (uint)cv_mat.NumberOfChannels;

            return new rennedex.ImageBuffer(cv_mat.DataPointer, size, depth, num_channels);
        }

    }
}
