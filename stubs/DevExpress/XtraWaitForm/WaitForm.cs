// Stand-in for DevExpress (DevExpress.XtraWaitForm.WaitForm): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraSplashForm;

namespace DevExpress.XtraWaitForm;

public class WaitForm : SplashFormBase {
    readonly Label caption = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 24 };
    readonly Label description = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 24 };
    public WaitForm() { FormBorderStyle = FormBorderStyle.FixedToolWindow; ShowInTaskbar = false; ClientSize = new Size(260, 60); Controls.Add(description); Controls.Add(caption); }
    public virtual void SetCaption(string text) => caption.Text = text;
    public virtual void SetDescription(string text) => description.Text = text;
}
