using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace VELVORA.Core.Forms.Behaviors.Helper
{
    /// <summary>
    /// Takes the text of a barcode scanner, which types the code and ends it with Enter.
    /// </summary>
    public class BarCodeScanForm : XtraForm
    {
        private readonly TextBox codeBox = new TextBox { Dock = DockStyle.Top };

        public BarCodeScanForm()
        {
            Text = "Barcode";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(300, codeBox.Height);
            Controls.Add(codeBox);
            var ok = new Button { DialogResult = DialogResult.OK };
            var cancel = new Button { DialogResult = DialogResult.Cancel };
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public string CodeText => codeBox.Text;
    }
}
