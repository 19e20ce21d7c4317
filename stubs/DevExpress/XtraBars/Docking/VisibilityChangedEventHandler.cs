// Stand-in for DevExpress (DevExpress.XtraBars.Docking.VisibilityChangedEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Docking;

public delegate void VisibilityChangedEventHandler(object sender, VisibilityChangedEventArgs e);
