// Stand-in for DevExpress (DevExpress.XtraBars.Docking2010.Views.PopupMenuShowingEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Docking2010.Views;

public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);
