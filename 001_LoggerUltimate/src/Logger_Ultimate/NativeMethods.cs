/*
 * Wraps the kernel32 calls that load a DLL, look up an exported function by name and unload it;
 * each sets the last Win32 error for Marshal.GetLastWin32Error.
 */
using System.Runtime.InteropServices;
using System;


namespace Logger_Ultimate
{
    [System.Runtime.InteropServices.ComVisible(false)]
    static class NativeMethods
    {
        [DllImport("kernel32", SetLastError = true)]
        public static extern IntPtr LoadLibrary(string dllToLoad);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern IntPtr GetProcAddress(IntPtr hModule, string procedureName);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool FreeLibrary(IntPtr hModule);
    }
}
