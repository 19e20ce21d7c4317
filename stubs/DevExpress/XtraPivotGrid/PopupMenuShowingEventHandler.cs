// Stand-in for DevExpress (DevExpress.XtraPivotGrid.PopupMenuShowingEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraPivotGrid;

public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);
