using System;
using System.Runtime.InteropServices;

namespace VELVORA.Core.Forms.Win32API
{
    /// <summary>
    /// Cross Reference - Zwischenablage
    /// </summary>
    public class APIsClipboard
    {
        /// <summary>
        /// Library User32
        /// Zugriff auf die Zwischenablage
        /// </summary>
        [DllImport("user32.dll")]
        protected static extern bool EmptyClipboard();
        [DllImport("user32.dll")]
        protected static extern bool OpenClipboard(IntPtr hWnd);
        [DllImport("user32.dll")]
        protected static extern bool CloseClipboard();

        /// <summary>
        /// Leeren der Zwischenablage
        /// </summary>
        /// <param name="hWnd">Windows HandleID eines Windows Fensters oder Controls</param>
        /// <returns>Bei erfolgreicher Löschung der Zwischenablage wird 'true' zurückgeliefert</returns>
        public static bool ClearClipboard(IntPtr hWnd)
        {
            // If the clipboard cannot be opened, because another window holds it, the method
            // returns false without emptying it.
            if (!OpenClipboard(hWnd))
                return false;
            bool bResult = EmptyClipboard();
            // The clipboard is closed whether or not emptying succeeded, so it is not left locked.
            CloseClipboard();
            return bResult;
        }
    }
}
