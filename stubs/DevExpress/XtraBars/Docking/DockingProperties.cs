// Stand-in for DevExpress (DevExpress.XtraBars.Docking.DockingProperties): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraBars.Docking2010.Views;

namespace DevExpress.XtraBars.Docking;

public class DockingProperties {
    public DockingViewStyle ViewStyle { get; set; }
}
