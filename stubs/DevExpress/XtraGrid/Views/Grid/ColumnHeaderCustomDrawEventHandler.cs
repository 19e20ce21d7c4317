// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Grid;

public delegate void ColumnHeaderCustomDrawEventHandler(object sender, ColumnHeaderCustomDrawEventArgs e);
