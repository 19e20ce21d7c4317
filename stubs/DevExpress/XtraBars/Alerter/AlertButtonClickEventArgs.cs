// Stand-in for DevExpress (DevExpress.XtraBars.Alerter.AlertButtonClickEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Alerter;

public class AlertButtonClickEventArgs : EventArgs {
    public AlertButtonClickEventArgs(AlertButton button) { Button = button; }
    public AlertButtonClickEventArgs(AlertButton button, AlertInfo info, AlertForm form) : this(button) { Info = info; AlertForm = form; }
    public AlertButton Button { get; }
    public string ButtonName => Button.Name;
    public AlertInfo Info { get; }
    public AlertForm AlertForm { get; }
}
