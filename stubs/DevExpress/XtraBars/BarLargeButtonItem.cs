// Stand-in for DevExpress (DevExpress.XtraBars.BarLargeButtonItem): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars;

public class BarLargeButtonItem : BarButtonItem {
    public bool ShowCaptionOnBar { get; set; } = true;
    public int LargeImageIndexHot { get; set; } = -1;
    public bool ActAsDropDown { get; set; }
    internal override BarItemLink CreateLink() => new BarLargeButtonItemLink(this);
}
