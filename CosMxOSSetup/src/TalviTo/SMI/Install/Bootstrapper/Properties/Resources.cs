namespace TalviTo.SMI.Install.Bootstrapper.Properties
{
    /// <summary>
    /// Anchor of this assembly's resources. The bitmaps are in the embedded
    /// "CosMxOSSetup.Properties.Resources" (src/CosMxOSSetup/Properties/Resources.resx), which
    /// the window and the step controls load with a ResourceManager.
    /// </summary>
    internal class Resources
    {
    }
}
