/*
 * On Windows, widens the process's native DLL search to include a folder shipped beside this
 * assembly; on other platforms it does nothing.
 */
namespace rennedex
{
    public static class UnmanagedDllHelper
    {
        private const uint LOAD_LIBRARY_SEARCH_DEFAULT_DIRS = 0x00001000;

        [System.Runtime.InteropServices.DllImport("kernel32.dll", SetLastError = true, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern bool SetDefaultDllDirectories(uint DirectoryFlags);

        [System.Runtime.InteropServices.DllImport("kernel32.dll", SetLastError = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private static extern int AddDllDirectory(string NewDirectory);

        public static void AddUnmanagedDllDirectory()
        {
            if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Windows))
            {
                string assemblyPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                // Switching to the default search directories must come first, because folders
                // added with AddDllDirectory are searched only under that mode.
                SetDefaultDllDirectories(LOAD_LIBRARY_SEARCH_DEFAULT_DIRS);
                // Backslash separators are safe here because this branch runs only on Windows.
                AddDllDirectory(assemblyPath + "\\runtimes\\win-x64\\native");
            }
        }
    }
}
