using System;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Controls
{
    /// <summary>
    /// The combo boxes of the program's lists and forms (the virtual, SQL and image boxes), whose selection
    /// ReadOnly locks: a read-only box is covered by a panel that shows the selected entry, keeps the list closed
    /// and hands the clicks on to the box, so that the entry's form opens (on a single click, or on a double
    /// click where ÖffnenMitDoppelklick is set).
    /// </summary>
    public class ReadOnlyComboBox : BaseComboBox
    {
        /// <summary>
        /// Whether a read-only box opens its entry only on a double click; the program's setting of that name
        /// sets it for all boxes.
        /// </summary>
        public static bool ÖffnenMitDoppelklick;

        /// <summary>
        /// The panel that lies over the box while it is read-only.
        /// </summary>
        protected readonly Panel panel;

        public ReadOnlyComboBox()
        {
            panel = new Panel { Dock = DockStyle.Fill, Visible = false };
            panel.Paint += Panel_Paint;
            panel.Click += (_, e) => OnClick(e);
            panel.DoubleClick += (_, e) =>
            {
                if (readOnly && ÖffnenMitDoppelklick)
                    OnDoubleClick(e);
            };
            Controls.Add(panel);
        }

        public override bool ReadOnly
        {
            get => base.ReadOnly;
            set
            {
                base.ReadOnly = value;
                panel.Visible = value;
            }
        }

        /// <summary>
        /// A click on a read-only box opens its entry, unless ÖffnenMitDoppelklick asks for a double click.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (readOnly && !ÖffnenMitDoppelklick)
                OnDoubleClick(e);
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            panel.Invalidate();
        }

        /// <summary>
        /// Draws the selected entry as the box draws its items (owner-drawn boxes), else its text.
        /// </summary>
        private void Panel_Paint(object sender, PaintEventArgs e)
        {
            if (DrawMode != DrawMode.Normal && SelectedIndex >= 0)
                OnDrawItem(new DrawItemEventArgs(e.Graphics, Font, panel.ClientRectangle, SelectedIndex, DrawItemState.None, ForeColor, panel.BackColor));
            else
                TextRenderer.DrawText(e.Graphics, base.Text, Font, panel.ClientRectangle, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
        }
    }
}
