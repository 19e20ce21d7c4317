// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.RowCellClickEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Grid;

public delegate void RowCellClickEventHandler(object sender, RowCellClickEventArgs e);
