// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.MasterRowGetRelationNameEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Grid;

public delegate void MasterRowGetRelationNameEventHandler(object sender, MasterRowGetRelationNameEventArgs e);
