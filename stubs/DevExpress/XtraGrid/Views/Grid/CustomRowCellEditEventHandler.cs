// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Grid;

public delegate void CustomRowCellEditEventHandler(object sender, CustomRowCellEditEventArgs e);
