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
        R,

        //Scanner channel names, as the scan's WaveName strings spell them
        GREEN,
        RED,
        BLUE,
        PUR,
        FL,
        DAPI,
        Cy3,
        Cy5,
        WhiteLight,
        Bf
    }
}
