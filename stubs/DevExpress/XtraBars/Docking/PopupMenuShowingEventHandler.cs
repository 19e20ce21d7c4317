// Stand-in for DevExpress (DevExpress.XtraBars.Docking.PopupMenuShowingEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Docking;

public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);
