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
            // Enter and Escape press these buttons, which close the form only while it holds them.
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            var cancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = ok.Height };
            buttons.Controls.AddRange(new Control[] { ok, cancel });
            ClientSize = new System.Drawing.Size(300, codeBox.Height + buttons.Height);
            Controls.Add(codeBox);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public string CodeText => codeBox.Text;
    }
}
