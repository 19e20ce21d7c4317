// Stand-in for DevExpress (DevExpress.XtraBars.Ribbon.RibbonOptionsExpandCollapseMenu): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;

namespace DevExpress.XtraBars.Ribbon;

public class RibbonOptionsExpandCollapseMenu {
    public DefaultBoolean EnableExpandCollapseMenu { get; set; }
    public DefaultBoolean ShowQuickAccessToolbarItem { get; set; }
}
