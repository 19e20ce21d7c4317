// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.InitNewRowEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Grid;

public delegate void InitNewRowEventHandler(object sender, InitNewRowEventArgs e);
