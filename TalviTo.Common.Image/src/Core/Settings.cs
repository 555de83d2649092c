/*
 * Holds the options for image display, windowing and stitching as plain read-write properties with
 * no validation, so every value starts at its type default until a caller sets it.
 */
namespace TalviTo.Common.Image.Core
{
    using TalviTo.Common.Image.Data;
    using System.Collections.Generic;


    public class Settings
    {
        public bool Invert { get; set; }
        public bool AutoEnhanceContrast { get; set; }
        public double Beta { get; set; }
        public int ClipLimit { get; set; }
        public int Zoom { get; set; }
        public bool IncludeBlue { get; set; }
        public bool IncludeGreen { get; set; }
        public bool IncludeRed { get; set; }

        // Windowing section
        public ImageMetrics Metrics { get; set; }

        public Dictionary<string, Histogram> ChannelHistograms { get; set; }

        // Stitching section
        public Dictionary<string, bool> StitchChannels { get; set; }
        public double StitchScale { get; set; }
        public double StitchOverlapMultiplier { get; set; }

        public bool StitchTiledTiff { get; set; }

        public bool StitchStripedTiff { get; set; }
        public double StitchMaxOffset_um { get; set; }
        public bool StitchPyramidal { get; set; }

        public bool SendToDspServer { get; set; }
        public bool DebugFovStitching { get; set; }

        /// <summary>
        /// Nothing here links this to ScaleXMicronPerPixel or ScaleYMicronPerPixel; each is set on
        /// its own.
        /// </summary>
        public double PixelSizeInMicron { get; set; }

        public double ScaleXMicronPerPixel { get; set; }
        public double ScaleYMicronPerPixel { get; set; }

        // how many FOVs are loaded simultaneously for stitching
        public int StitchingDegreeOfParallelism { get; set; }
        
    }

}
