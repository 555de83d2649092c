/*
 * StageInfo bundles a stage with a row and column. SmiStitch holds default pixel size, resize
 * factor and field-of-view pixel dimensions as constants.
 */
using TalviTo.Common.Image.Data.Enums;

namespace TalviTo.Common.Image.Core
{
    public struct StageInfo
    {
        public int Stage;
        public int Row;
        public int Col;
    }

    public static class SmiStitch
    {
        public const double DefaultPixelSize = 0.18;

        public const int DefaultResizeFactor = 4;
        public const int DefaultFovWidthPx = 5472;
        public const int DefaultFovHeightPx = 3648;
    }
}
