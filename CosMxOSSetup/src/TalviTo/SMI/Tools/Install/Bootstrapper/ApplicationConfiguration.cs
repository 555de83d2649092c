namespace TalviTo.SMI.Tools.Install.Bootstrapper
{
    /// <summary>
    /// Application-wide WinForms set-up. net48 has no high-DPI mode call, so this is the visual
    /// styles and text rendering set-up.
    /// </summary>
    internal static class ApplicationConfiguration
    {
        public static void Initialize()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
        }
    }
}
