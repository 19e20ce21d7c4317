// Stand-in for DevExpress (DevExpress.XtraBars.Alerter.AlertFormLoadEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Alerter;

public class AlertFormLoadEventArgs : EventArgs {
    public AlertFormLoadEventArgs(AlertForm form) { AlertForm = form; }
    public AlertForm AlertForm { get; }
    public AlertButtonCollection Buttons => AlertForm.Buttons;
}
