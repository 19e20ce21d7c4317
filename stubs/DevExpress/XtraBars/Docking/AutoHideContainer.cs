// Stand-in for DevExpress (DevExpress.XtraBars.Docking.AutoHideContainer): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Docking;

/// <summary>The edge strip that holds dock panels hidden to one side.</summary>
public class AutoHideContainer : Panel {
}
