using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace SyleVia
{
    /// <summary>
    /// Gives memory back to the system after a garbage collection.
    /// </summary>
    public static class MemoryManagement
    {
        [DllImport("kernel32.dll")]
        private static extern bool SetProcessWorkingSetSize(IntPtr process, int minimumWorkingSetSize, int maximumWorkingSetSize);

        /// <summary>
        /// Trims the working set of this process; -1, -1 lets the system page out what it can.
        /// </summary>
        public static void FlushMemory()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                SetProcessWorkingSetSize(Process.GetCurrentProcess().Handle, -1, -1);
            }
        }
    }
}
