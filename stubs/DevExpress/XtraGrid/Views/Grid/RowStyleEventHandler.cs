// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Grid;

public delegate void RowStyleEventHandler(object sender, RowStyleEventArgs e);
