// Stand-in for DevExpress (DevExpress.XtraBars.BarManagerProperties): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars;

public class BarManagerProperties {
    public bool AllowLinkLighting { get; set; } = true;
    public bool LargeIcons { get; set; }
}
