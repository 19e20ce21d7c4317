// Stand-in for DevExpress (DevExpress.XtraBars.Docking.ActivePanelChangedEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Docking;

public delegate void ActivePanelChangedEventHandler(object sender, ActivePanelChangedEventArgs e);
