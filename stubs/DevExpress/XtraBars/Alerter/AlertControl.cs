// Stand-in for DevExpress (DevExpress.XtraBars.Alerter.AlertControl): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Alerter;

public class AlertControl : Component {
    public List<AlertButton> Buttons { get; } = new List<AlertButton>();
    public event AlertButtonClickEventHandler ButtonClick;
}
