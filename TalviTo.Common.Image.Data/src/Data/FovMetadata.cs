/*
 * Holds metadata for one field of view: its centre and unit, per-axis pixel scale, pixel size,
 * rotation, focus score and tissue percentage.
 */
using TalviTo.Common.Image.Data;
using System;

namespace TalviTo.Common.Image.Data
{
    [Serializable]
    public class FovMetadata:ICloneable
    {

        public PositionUnit Unit { get; set;}
        public Position FovCenter { get; set; }

        public double ScaleXMmPerPixel { get; set; }

        public double ScaleYMmPerPixel { get; set; }

        public double PixelSizeInMicron { get; set; }

        public double RotationInDegrees { get; set; }

        public double FocusScore { get; set; }

        public double PercentTissue { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>
        /// Clone and Copy both return the same shallow member-wise copy; Copy only adds the cast to
        /// FovMetadata.
        /// </summary>
        public FovMetadata Copy() { return (FovMetadata)this.MemberwiseClone(); }
    }
}
