// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.MasterRowGetRelationCountEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Grid;

public class MasterRowGetRelationCountEventArgs : EventArgs {
    public MasterRowGetRelationCountEventArgs(int rowHandle, int relationCount) { RowHandle = rowHandle; RelationCount = relationCount; }
    public int RowHandle { get; }
    public int RelationCount { get; set; }
}
