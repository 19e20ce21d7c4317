// Stand-in for DevExpress (DevExpress.XtraBars.Alerter.AlertClickEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Alerter;

public class AlertClickEventArgs : EventArgs {
    public AlertClickEventArgs(AlertInfo info, AlertForm form) { Info = info; AlertForm = form; }
    public AlertInfo Info { get; }
    public AlertForm AlertForm { get; }
}
