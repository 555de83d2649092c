namespace TalviTo.Common.Image.Data.Enums
{
    public enum Channel : int
    {
        /// <summary>
        /// Starts at 1, so a default 0 is not a named channel.
        /// </summary>
        Red = 1,
        Green,
        Blue,
        GreenYellow,
        Yellow,
        BFRed,
        BFGreen,
        BFBlue,
        ColorComposite,
        
        //Abbreviated Morphology Markers
        U = 10,     
        B,
        G,
        Y,
        R
    }
}
