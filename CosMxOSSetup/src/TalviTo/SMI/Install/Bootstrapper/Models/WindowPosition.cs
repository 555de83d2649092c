namespace TalviTo.SMI.Install.Bootstrapper.Models
{
    /// <summary>
    /// Where the installer window is placed on the working area when it is shown.
    /// </summary>
    public enum WindowPosition
    {
        Center,
        TopLeft,
        TopCenter,
        TopRight,
        CenterLeft,
        CenterRight,
        BottomLeft,
        BottomCenter,
        BottomRight
    }
}
