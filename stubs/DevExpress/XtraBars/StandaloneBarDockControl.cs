// Stand-in for DevExpress (DevExpress.XtraBars.StandaloneBarDockControl): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars;

public class StandaloneBarDockControl : BarDockControl {
    public bool AutoSizeInLayoutControl { get; set; }
}
