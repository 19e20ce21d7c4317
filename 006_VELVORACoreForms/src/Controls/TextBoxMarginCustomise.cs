using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Controls
{
    /// <summary>
    /// Keeps a margin left of the text in the edit part of a combo box and lets a painter draw
    /// into it, e.g. a colour or an icon.
    /// </summary>
    public class TextBoxMarginCustomise : NativeWindow
    {
        private const int WM_PAINT = 0x000F;
        private const int EM_SETMARGINS = 0x00D3;
        private const int EC_LEFTMARGIN = 0x1;

        [DllImport("user32.dll")]
        private static extern IntPtr FindWindowEx(IntPtr parent, IntPtr childAfter, string className, string windowName);

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        private ComboBox combo;

        private ITextBoxMarginCustomisePainter customPainter;

        public ITextBoxMarginCustomisePainter CustomPainter
        {
            get => customPainter;
            set
            {
                customPainter = value;
                SetMargin();
            }
        }

        private void SetMargin()
        {
            if (Handle != IntPtr.Zero)
            {
                SendMessage(Handle, EM_SETMARGINS, (IntPtr)EC_LEFTMARGIN, (IntPtr)(customPainter?.GetMarginWidth() ?? 0));
            }
        }

        /// <summary>
        /// Subclasses the edit part of the combo box; a box without one is left as it is.
        /// </summary>
        public void Attach(ComboBox comboBox)
        {
            combo = comboBox;
            IntPtr edit;
            try
            {
                edit = FindWindowEx(comboBox.Handle, IntPtr.Zero, "Edit", null);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                return;
            }
            if (edit == IntPtr.Zero)
            {
                return;
            }
            ReleaseHandle();
            AssignHandle(edit);
            SetMargin();
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_PAINT && CustomPainter != null && combo != null)
            {
                using (var graphics = Graphics.FromHwnd(Handle))
                {
                    var rect = new Rectangle(0, 0, CustomPainter.GetMarginWidth(), combo.ItemHeight);
                    CustomPainter.Draw(graphics, rect, combo.RightToLeft == RightToLeft.Yes);
                }
            }
        }
    }
}
