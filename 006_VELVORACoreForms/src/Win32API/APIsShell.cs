using System;
using System.Runtime.InteropServices;

namespace VELVORA.Core.Forms.Win32API
{
    /// <summary>
    /// Calls into shell32.dll.
    /// </summary>
    public class APIsShell
    {
        /// <summary>
        /// Runs a verb ("open", "print", "printto") on a file; a value above 32 means success.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        public static extern int ShellExecute(IntPtr hwnd, string lpOperation, string lpFile, string lpParameters, string lpDirectory, int nShowCmd);
    }
}
