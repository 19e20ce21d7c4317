// Stand-in for DevExpress (DevExpress.XtraBars.Alerter.AlertButtonCollection): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Alerter;

/// <summary>The buttons of an alert window, with its pin button.</summary>
public class AlertButtonCollection : List<AlertButton> {
    public AlertButton PinButton { get; } = new AlertButton(null) { Name = "Pin" };
    public AlertButton this[string name] => this.FirstOrDefault(b => b.Name == name);
}
