// Stand-in for DevExpress (DevExpress.XtraBars.Ribbon.BackstageViewButtonItem): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Ribbon;

public class BackstageViewButtonItem {
    public bool Enabled { get; set; } = true;
    public string Caption { get; set; }
    public void PerformClick() => ItemClick?.Invoke(this, EventArgs.Empty);
    public event EventHandler ItemClick;
}
