// Stand-in for DevExpress (DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbar): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Ribbon;

public class RibbonQuickAccessToolbar {
    public bool ShowCustomizeItem { get; set; } = true;
}
