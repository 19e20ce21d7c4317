// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Grid;

public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);
