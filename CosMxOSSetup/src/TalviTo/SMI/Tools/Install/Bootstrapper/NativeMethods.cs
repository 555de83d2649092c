using System;
using System.Runtime.InteropServices;

namespace TalviTo.SMI.Tools.Install.Bootstrapper
{
    /// <summary>
    /// user32 calls for the window. user32 exists only on Windows; elsewhere these do nothing.
    /// </summary>
    internal static class NativeMethods
    {
        private const uint SC_CLOSE = 0xF060;
        private const uint MF_BYCOMMAND = 0x00000000;
        private const uint MF_ENABLED = 0x00000000;
        private const uint MF_GRAYED = 0x00000001;

        [DllImport("user32.dll")]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

        [DllImport("user32.dll")]
        private static extern bool EnableMenuItem(IntPtr hMenu, uint uIDEnableItem, uint uEnable);

        /// <summary>
        /// Enables or greys out the Close item of the window's system menu.
        /// </summary>
        public static void SetCloseButton(IntPtr hWnd, bool enable)
        {
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                IntPtr hMenu = GetSystemMenu(hWnd, false);
                if (hMenu != IntPtr.Zero)
                {
                    EnableMenuItem(hMenu, SC_CLOSE, MF_BYCOMMAND | (enable ? MF_ENABLED : MF_GRAYED));
                }
            }
        }
    }
}
