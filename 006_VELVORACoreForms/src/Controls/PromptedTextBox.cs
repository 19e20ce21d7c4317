using System.Drawing;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Controls
{
    /// <summary>
    /// A text box that shows a prompt in a faint colour while it is empty and has no focus.
    /// </summary>
    public class PromptedTextBox : TextBox
    {
        private const int WM_PAINT = 0x000F;

        public string PromptText { get; set; }

        public Color PromptForeColor { get; set; } = SystemColors.GrayText;

        /// <summary>
        /// Shows the prompt also while the empty box has the focus.
        /// </summary>
        public bool ActivePrompt { get; set; }

        /// <summary>
        /// Selects the whole text when the box gets the focus.
        /// </summary>
        public bool FocusSelect { get; set; }

        protected override void OnGotFocus(System.EventArgs e)
        {
            base.OnGotFocus(e);
            if (FocusSelect)
                SelectAll();
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_PAINT && (!Focused || ActivePrompt) && TextLength == 0 && !string.IsNullOrEmpty(PromptText))
            {
                using (var graphics = CreateGraphics())
                {
                    TextRenderer.DrawText(graphics, PromptText, Font, ClientRectangle, PromptForeColor, BackColor, TextFormatFlags.Left | TextFormatFlags.Top);
                }
            }
        }
    }
}
