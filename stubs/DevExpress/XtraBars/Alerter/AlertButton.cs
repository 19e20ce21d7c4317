// Stand-in for DevExpress (DevExpress.XtraBars.Alerter.AlertButton): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Alerter;

public class AlertButton {
    public AlertButton() { }
    public AlertButton(Image image) { Image = image; }
    public bool Visible { get; set; } = true;
    public string Name { get; set; }
    public string Hint { get; set; }
    public Image Image { get; set; }
    public bool Down { get; private set; }
    public void SetDown(bool down) => Down = down;
}
