using System.Drawing;
using System.Windows.Forms;
using VELVORA.Core.Forms.Controls;

namespace VELVORA.Core.Forms
{
    /// <summary>
    /// A dialog with an OK and a Cancel button in its lower right corner, which close it with
    /// their dialog result; Enter and Escape press them.
    /// </summary>
    public class OkCancelFormOld : VELVORAForm
    {
        protected GBButton buttonOk;
        protected GBButton buttonCancel;

        public OkCancelFormOld()
        {
            buttonOk = new GBButton { Name = "buttonOk", Text = "OK", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            buttonCancel = new GBButton { Name = "buttonCancel", Text = "Abbrechen", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            buttonCancel.Location = new Point(ClientSize.Width - buttonCancel.Width - 8, ClientSize.Height - buttonCancel.Height - 8);
            buttonOk.Location = new Point(buttonCancel.Left - buttonOk.Width - 6, buttonCancel.Top);
            Controls.Add(buttonOk);
            Controls.Add(buttonCancel);
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
        }
    }
}
