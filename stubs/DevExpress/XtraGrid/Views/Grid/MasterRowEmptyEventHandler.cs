// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.MasterRowEmptyEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Grid;

public delegate void MasterRowEmptyEventHandler(object sender, MasterRowEmptyEventArgs e);
