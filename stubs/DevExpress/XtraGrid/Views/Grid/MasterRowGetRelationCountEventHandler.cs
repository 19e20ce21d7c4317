// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.MasterRowGetRelationCountEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Grid;

public delegate void MasterRowGetRelationCountEventHandler(object sender, MasterRowGetRelationCountEventArgs e);
