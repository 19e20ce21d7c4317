// Stand-in for DevExpress (DevExpress.XtraBars.Docking.DockPanelEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Docking;

public delegate void DockPanelEventHandler(object sender, DockPanelEventArgs e);
