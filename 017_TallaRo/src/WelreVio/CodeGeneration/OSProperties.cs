using System.Runtime.InteropServices;

namespace WelreVio.CodeGeneration
{
    /// <summary>
    /// Provides general multi-platform information about the build environment and processor architecture.
    /// </summary>
    public class OSProperties
    {
        /// <summary>
        /// Used only when running as a 32-bit process to learn whether the OS itself is 64-bit.
        /// </summary>
        [DllImport("kernel32.dll")]
        static extern bool IsWow64Process(System.IntPtr hProcess, out bool wow64Process);

        [DllImport("kernel32.dll")]
        static extern System.IntPtr GetCurrentProcess();

        /// <summary>
        /// Gets the this process's platform architecture.
        /// </summary>
        public static PlatformTarget Platform => System.IntPtr.Size == 8 ? PlatformTarget.x64 : PlatformTarget.x86;

        /// <summary>
        /// Determines whether the local operating system is a 64-bit OS.
        /// </summary>
        public static bool Is64BitOperatingSystem()
        {
            if (System.IntPtr.Size == 8)
            {
                // 64-bit because IntPtr.Size==8 means the application is 64bit, so the OS must be too.
                return true;
            }
            try
            {
                // A failed call counts as not 64-bit.
                return IsWow64Process(GetCurrentProcess(), out var wow64) && wow64;
            }
            catch
            {
                // An entry point that cannot be found on the local system is treated the same as a
                // 32-bit OS.
                return false;
            }
        }

        /// <summary>
        /// Gets the Microsoft Software Registry subtree path, which differs on 32- and 64-bit operating systems.
        /// </summary>
        public static string MicrosoftSoftwareSubtree => Is64BitOperatingSystem() ? @"SOFTWARE\Wow6432Node\Microsoft" : @"SOFTWARE\Microsoft";
    }
}
