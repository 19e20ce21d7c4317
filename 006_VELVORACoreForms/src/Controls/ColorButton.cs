using System;
using System.Drawing;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Controls
{
    /// <summary>
    /// A button that shows a colour and lets the user pick another. Argb holds the colour as an
    /// int, or DBNull when none is set; the button then shows DefaultColor.
    /// </summary>
    public class ColorButton : Button
    {
        private object argb = DBNull.Value;

        public Color DefaultColor { get; set; } = SystemColors.Window;

        public object Argb
        {
            get => argb;
            set
            {
                argb = value is int ? value : DBNull.Value;
                BackColor = argb is int color ? Color.FromArgb(color) : DefaultColor;
                ArgbChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler ArgbChanged;

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            using (var dialog = new ColorDialog { Color = BackColor })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    Argb = dialog.Color.ToArgb();
                }
            }
        }
    }
}
