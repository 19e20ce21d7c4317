// Stand-in for DevExpress (DevExpress.XtraBars.StandaloneBarDockControl): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars;

public class StandaloneBarDockControl : Panel {
    public BarManager Manager { get; set; }
    public bool AutoSizeInLayoutControl { get; set; }
}
