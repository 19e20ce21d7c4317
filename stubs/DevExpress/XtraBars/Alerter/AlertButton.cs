// Stand-in for DevExpress (DevExpress.XtraBars.Alerter.AlertButton): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Alerter;

public class AlertButton {
    public bool Visible { get; set; } = true;
    public string Name { get; set; }
}
