using System.Runtime.InteropServices;

namespace Win32Ex
{
    public class WindowAPI
    {
        public const int ATTACH_PARENT_PROCESS = -1;

        /// <summary>
        /// Imported as "kernel32", not "kernel32.dll": Windows loads kernel32.dll either way, and
        /// Mono, which maps the name "kernel32.dll" into its own runtime, loads libkernel32.so
        /// from the program's folder (stubs/kernel32.c).
        /// </summary>
        [DllImport("kernel32", SetLastError = true)]
        public static extern bool AttachConsole(int dwProcessId);
    }
}
