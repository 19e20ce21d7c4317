/*
 * A borderless, topmost form in tooltip colours that the caller places by hand. It draws its own
 * text, wrapped inside a one-pixel frame, and repaints when it is shown or its text changes.
 */
using System.Drawing;
using System.Windows.Forms;

namespace VELVORA.Core.Forms
{
    /// <summary>
    /// A tooltip window placed freely on the screen; it shows without taking the focus.
    /// </summary>
    public class ExtendedToolTip : Form
    {
        public ExtendedToolTip()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            BackColor = SystemColors.Info;
            ForeColor = SystemColors.InfoText;
            TopMost = true;
        }

        /// <summary>
        /// Returning true lets Show display the tooltip without taking focus from the window the
        /// user is working in.
        /// </summary>
        protected override bool ShowWithoutActivation => true;

        public void ShowFloating()
        {
            Show();
            Invalidate();
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawRectangle(SystemPens.WindowFrame, 0, 0, Width - 1, Height - 1);
            // The 2-pixel inset keeps the wrapped text clear of the frame drawn on the line above.
            TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(2, 2, Width - 4, Height - 4), ForeColor, TextFormatFlags.WordBreak);
        }
    }
}
