namespace VELVORA.GEObüro.Forms;

using System.Windows.Forms;

/// <summary>
/// Asks for one line of text; the title is the question, OK or Enter accepts, Cancel or Esc drops it.
/// </summary>
public class InputForm : Form
{
    private readonly TextBox textBox = new TextBox { Dock = DockStyle.Top };

    public InputForm()
    {
        var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
        var cancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
        var buttons = new Panel { Dock = DockStyle.Bottom, Height = ok.Height };
        buttons.Controls.Add(ok);
        buttons.Controls.Add(cancel);
        Controls.Add(buttons);
        Controls.Add(textBox);
        AcceptButton = ok;
        CancelButton = cancel;
        FormBorderStyle = FormBorderStyle.FixedDialog;
        StartPosition = FormStartPosition.CenterParent;
        MinimizeBox = MaximizeBox = false;
        ClientSize = new System.Drawing.Size(300, textBox.Height + ok.Height + 8);
    }

    /// <summary>The text the user typed.</summary>
    public string InputText => textBox.Text;
}
