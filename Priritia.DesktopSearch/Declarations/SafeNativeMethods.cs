/*
 * P/Invoke declarations from kernel32 for reading the process's CPU affinity masks and for pinning
 * the calling thread to chosen processors.
 */
using System;
using System.Runtime.InteropServices;

namespace Priritia.Common.Library.Native
{
    public static class SafeNativeMethods
    {
        [DllImport("kernel32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool GetProcessAffinityMask(IntPtr hProcess, ref UIntPtr lpProcessAffinityMask, ref UIntPtr lpSystemAffinityMask);

        [DllImport("kernel32.dll")]
        public static extern IntPtr GetCurrentProcess();

        /// <summary>
        /// Returns the thread's previous affinity mask, or zero on failure, with the cause then
        /// readable through Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern UIntPtr SetThreadAffinityMask(IntPtr hThread, UIntPtr dwThreadAffinityMask);

        [DllImport("kernel32.dll")]
        public static extern IntPtr GetCurrentThread();
    }
}
