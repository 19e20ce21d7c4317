// Stand-in for DevExpress (DevExpress.XtraBars.Alerter.AlertForm): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Alerter;

/// <summary>The small window of an alert, shown at the lower right of the screen.</summary>
public class AlertForm : Form {
    readonly AlertControl control;
    readonly Label caption = new Label { Dock = DockStyle.Top, Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold), AutoSize = false, Height = 34 };
    readonly LinkLabel text = new LinkLabel { Dock = DockStyle.Fill, AutoSize = false };
    readonly FlowLayoutPanel buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 28 };
    public AlertForm(AlertControl control, AlertInfo info) {
        this.control = control;
        Info = info;
        FormBorderStyle = FormBorderStyle.FixedToolWindow; ShowInTaskbar = false; TopMost = true; StartPosition = FormStartPosition.Manual;
        Size = new Size(320, 140);
        var area = Screen.PrimaryScreen.WorkingArea;
        Location = new Point(area.Right - Width - 8, area.Bottom - Height - 8);
        foreach (var b in control.Buttons) Buttons.Add(new AlertButton(b.Image) { Name = b.Name, Hint = b.Hint, Visible = b.Visible });
        Controls.Add(text); Controls.Add(buttonPanel); Controls.Add(caption);
        text.LinkClicked += (s, e) => control.RaiseAlertClick(this);
    }
    public AlertInfo Info { get; }
    public AlertButtonCollection Buttons { get; } = new AlertButtonCollection();
    protected override void OnLoad(EventArgs e) {
        base.OnLoad(e);
        caption.Text = Info.Caption;
        // Only Info.Caption and Info.Text are shown in this stub; DevExpress also shows the
        // alert's image and switches to HotTrackedText while the mouse is over the text.
        text.Text = Info.Text;
        foreach (var b in Buttons.Where(b => b.Visible)) {
            var button = new Button { Image = b.Image, Text = b.Image == null ? b.Hint : "", Width = b.Image == null ? 120 : 28, Height = 24 };
            var alertButton = b;
            button.Click += (s, a) => { control.RaiseButtonClick(this, alertButton); button.Visible = alertButton.Visible; };
            buttonPanel.Controls.Add(button);
        }
    }
}
