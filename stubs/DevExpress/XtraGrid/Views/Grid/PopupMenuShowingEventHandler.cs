// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Grid;

public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);
