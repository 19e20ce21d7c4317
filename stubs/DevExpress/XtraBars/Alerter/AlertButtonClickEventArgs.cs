// Stand-in for DevExpress (DevExpress.XtraBars.Alerter.AlertButtonClickEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Alerter;

public class AlertButtonClickEventArgs : EventArgs {
    public AlertButtonClickEventArgs(AlertButton button) { Button = button; }
    public AlertButton Button { get; }
    public string ButtonName => Button.Name;
}
