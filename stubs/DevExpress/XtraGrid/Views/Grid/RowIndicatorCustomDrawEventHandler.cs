// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Grid;

public delegate void RowIndicatorCustomDrawEventHandler(object sender, RowIndicatorCustomDrawEventArgs e);
