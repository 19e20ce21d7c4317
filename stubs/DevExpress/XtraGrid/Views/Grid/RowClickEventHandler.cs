// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.RowClickEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Grid;

public delegate void RowClickEventHandler(object sender, RowClickEventArgs e);
