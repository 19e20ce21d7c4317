// Stand-in for DevExpress (DevExpress.XtraWizard.WizardControl): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraWizard;

/// <summary>
/// Shows one page at a time with Back, Next and Finish buttons. Next and Back move to the
/// neighbouring page unless a handler of their event sets Handled; Finish raises FinishClick.
/// </summary>
public class WizardControl : Control, System.ComponentModel.ISupportInitialize {
    public void BeginInit() { }
    public void EndInit() { }
    BaseWizardPage selectedPage;
    readonly FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
    readonly Button finish = new Button { Text = "Fertig stellen", AutoSize = true };
    readonly Button next = new Button { Text = "Weiter >", AutoSize = true };
    readonly Button back = new Button { Text = "< Zurück", AutoSize = true };
    public WizardControl() {
        buttons.Controls.AddRange(new Control[] { finish, next, back });
        Controls.Add(buttons);
        next.Click += (s, e) => Go(1, NextClick);
        back.Click += (s, e) => Go(-1, PrevClick);
        finish.Click += (s, e) => { var args = new CancelEventArgs(); FinishClick?.Invoke(this, args); if (!args.Cancel) FindForm()?.Close(); };
    }
    public WizardPageCollection Pages { get; } = new WizardPageCollection();
    public BaseWizardPage SelectedPage {
        get => selectedPage ?? Pages.FirstOrDefault();
        set {
            selectedPage = value;
            foreach (var page in Pages) page.Visible = page == value;
            value?.BringToFront();
            var index = Pages.IndexOf(value);
            back.Enabled = index > 0;
            next.Enabled = index >= 0 && index < Pages.Count - 1;
            finish.Enabled = index == Pages.Count - 1;
            SelectedPageChanged?.Invoke(this, EventArgs.Empty);
        }
    }
    protected override void OnCreateControl() { base.OnCreateControl(); SelectedPage = SelectedPage; }
    void Go(int step, WizardCommandButtonClickEventHandler handler) {
        var args = new WizardCommandButtonClickEventArgs(SelectedPage);
        handler?.Invoke(this, args);
        if (args.Handled) return;
        var index = Pages.IndexOf(SelectedPage) + step;
        if (index >= 0 && index < Pages.Count) SelectedPage = Pages[index];
    }
    public event WizardCommandButtonClickEventHandler NextClick;
    public event WizardCommandButtonClickEventHandler PrevClick;
    public event CancelEventHandler FinishClick;
    public event EventHandler SelectedPageChanged;
}
