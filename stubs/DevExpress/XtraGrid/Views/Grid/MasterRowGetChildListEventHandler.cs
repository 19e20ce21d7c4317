// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.MasterRowGetChildListEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Grid;

public delegate void MasterRowGetChildListEventHandler(object sender, MasterRowGetChildListEventArgs e);
