/*
 * Imports user32 functions for finding windows, reading their parent, position and foreground
 * state, and showing them.
 */
using System;
using System.Runtime.InteropServices;

namespace ZenneNor.Interop
{
    public static class User
    {
        [DllImport("user32.dll", SetLastError = true) ]
        public static extern IntPtr GetParent(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll")]
        public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        [DllImport("user32", CharSet = CharSet.Auto)]
        public static extern IntPtr FindWindow(string className, string windowName);

        /// <summary>
        /// Coordinates are in screen pixels; on false, Marshal.GetLastWin32Error gives the cause.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool GetWindowRect(IntPtr hWnd, out RECT rect);
    }
}
