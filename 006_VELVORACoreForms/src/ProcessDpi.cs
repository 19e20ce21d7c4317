using System;
using System.Runtime.InteropServices;

namespace VELVORA.Core.Forms
{
    /// <summary>
    /// How the process tells Windows about screen scaling.
    /// </summary>
    public static class ProcessDpi
    {
        private const int ProcessDpiUnaware = 0;

        [DllImport("shcore.dll")]
        private static extern int SetProcessDpiAwareness(int value);

        /// <summary>
        /// Lets Windows scale the windows of the process, as for programs that know nothing of
        /// DPI. Where the call does not exist (before Windows 8.1, or off Windows), nothing
        /// changes.
        /// </summary>
        public static void SetDpiUnaware()
        {
            try
            {
                SetProcessDpiAwareness(ProcessDpiUnaware);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
            }
        }
    }
}
