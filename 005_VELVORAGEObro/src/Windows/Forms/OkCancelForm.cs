using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraLayout;
using VELVORA.Core.Forms;

namespace VELVORA.GEObüro.Windows.Forms
{
    /// <summary>
    /// An OK/Cancel dialog whose content is one main control, set with SetMainControl; it fills
    /// the form above the buttons.
    /// </summary>
    public class OkCancelForm : OkCancelFormOld
    {
        private LayoutControl layoutControl;

        /// <summary>
        /// Puts the control into the dialog and returns its layout item, so that the caller can,
        /// for example, hide its caption.
        /// </summary>
        public LayoutControlItem SetMainControl(Control control)
        {
            if (layoutControl == null)
            {
                layoutControl = new LayoutControl
                {
                    Name = "layoutControlMain",
                    Location = new Point(0, 0),
                    Size = new Size(ClientSize.Width, buttonOk.Top - 8),
                    Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right
                };
                Controls.Add(layoutControl);
            }

            return layoutControl.Root.AddItem(control.Name, control);
        }
    }
}
