// Stand-in for DevExpress (DevExpress.XtraVerticalGrid.Events.PopupMenuShowingEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraVerticalGrid.Events;

public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);
