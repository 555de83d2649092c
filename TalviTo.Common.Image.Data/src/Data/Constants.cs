namespace TalviTo.Common.Image.Data
{
    /// <summary>
    /// Global constants for Image Data.
    /// </summary>
    public static class Constants
    {
     
    
        /// <summary>
        /// The maximum number of continuous axes coordinates supported by the DSP.
        /// </summary>
        public const int DSP_MAX_AXES_PER_TABLE = 4;
    }

    #region Coordinate system units

    /// <summary>
    /// The explicit values keep stored or serialized numbers stable if members are reordered.
    /// </summary>
    public enum PositionUnit { Milimeter = 0, Micron = 1 };
    #endregion Coordinate system units

}
