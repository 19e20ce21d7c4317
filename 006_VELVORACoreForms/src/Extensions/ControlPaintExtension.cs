/*
 * Turns window redrawing off and on by sending WM_SETREDRAW straight to the default window
 * procedure of the control's native window. Calls should be paired, since painting stays off until
 * ResumePainting, which also forces a full Refresh.
 */
using System;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Extensions
{
    public static class ControlPaintExtension
    {
        private const int WM_SETREDRAW = 0x000B;

        public static void SuspendPainting(this Control control)
        {
            Message msgSuspendUpdate = Message.Create(control.Handle, WM_SETREDRAW, IntPtr.Zero, IntPtr.Zero);

            NativeWindow window = NativeWindow.FromHandle(control.Handle);
            window.DefWndProc(ref msgSuspendUpdate);
        }

        public static void ResumePainting(this Control control)
        {
            IntPtr handle = control.Handle;
            // A wParam of 1 re-enables redraw; SuspendPainting sends 0.
            IntPtr wparam = new IntPtr(1);
            Message msgResumeUpdate = Message.Create(handle, WM_SETREDRAW, wparam, IntPtr.Zero);

            NativeWindow window = NativeWindow.FromHandle(handle);
            window.DefWndProc(ref msgResumeUpdate);

            control.Refresh();
        }
    }
}
