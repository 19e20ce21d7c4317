// Stand-in for DevExpress (DevExpress.XtraBars.Docking.DockManagerSerializationOptions): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Docking;

public class DockManagerSerializationOptions {
    public bool RestoreDockPanelsText { get; set; } = true;
}
