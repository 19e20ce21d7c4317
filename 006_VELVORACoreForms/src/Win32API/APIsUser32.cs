/*
 * Declares two user32.dll functions: SendMessage passes a message to a window, and
 * SetForegroundWindow brings a window to the front.
 */
using System;
using System.Runtime.InteropServices;

namespace VELVORA.Core.Forms.Win32API
{
    /// <summary>
    /// Calls into user32.dll.
    /// </summary>
    public class APIsUser32
    {
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);
    }
}
