using System;

namespace TalviTo.Common.Image.Data
{
    /// <summary>
    /// A stage position; an axis is null when it is not known.
    /// </summary>
    [Serializable]
    public class Position
    {
        public double? X { get; set; }

        public double? Y { get; set; }

        public double? Z { get; set; }
    }
}
