// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.CustomMasterRowEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Grid;

public delegate void CustomMasterRowEventHandler(object sender, CustomMasterRowEventArgs e);
