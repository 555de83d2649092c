namespace TalviTo.Common.Image.Data.Enums
{
    /// <summary>
    /// supported brightfield pipelines based on which Instrument is paired
    /// </summary>
    public enum BrightFieldType
    { 
        HE = 0,
        DAB = 1,
        APBlue = 2,
        NoraRed = 3,
        /// <summary>
        /// None is -1 so that values 0 to 3 stay the stain pipelines.
        /// </summary>
        None = -1,
        Unknown = None,
        NORA_RED = NoraRed,
        AP_BLUE = APBlue
    }
}
