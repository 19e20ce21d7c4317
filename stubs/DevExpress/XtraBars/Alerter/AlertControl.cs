// Stand-in for DevExpress (DevExpress.XtraBars.Alerter.AlertControl): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Alerter;

/// <summary>Shows alerts as small windows at the lower right of the screen.</summary>
public class AlertControl : Component {
    public AlertControl() { }
    public AlertControl(IContainer container) { container.Add(this); }
    public List<AlertButton> Buttons { get; } = new List<AlertButton>();
    public bool AutoHeight { get; set; }
    public AlertFormDisplaySpeed FormDisplaySpeed { get; set; } = AlertFormDisplaySpeed.Moderate;
    /// <summary>Milliseconds after which an alert window closes by itself.</summary>
    public int AutoFormDelay { get; set; } = 7000;
    public void Show(Form owner, string caption, string text) => Show(owner, caption, text, text, null, null);
    public void Show(Form owner, string caption, string text, string hotTrackedText, Image image, object tag) => Show(owner, new AlertInfo(caption, text) { HotTrackedText = hotTrackedText, Image = image, Tag = tag });
    public void Show(Form owner, AlertInfo info) {
        var form = new AlertForm(this, info);
        FormLoad?.Invoke(this, new AlertFormLoadEventArgs(form));
        form.Show(owner);
        if (AutoFormDelay <= 0) return;
        var timer = new Timer { Interval = AutoFormDelay };
        timer.Tick += (s, e) => { timer.Dispose(); form.Close(); };
        timer.Start();
    }
    internal void RaiseAlertClick(AlertForm form) => AlertClick?.Invoke(this, new AlertClickEventArgs(form.Info, form));
    internal void RaiseButtonClick(AlertForm form, AlertButton button) => ButtonClick?.Invoke(this, new AlertButtonClickEventArgs(button, form.Info, form));
    public event AlertButtonClickEventHandler ButtonClick;
    public event AlertClickEventHandler AlertClick;
    public event AlertFormLoadEventHandler FormLoad;
}
