// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.MasterRowGetRelationNameEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Grid;

public class MasterRowGetRelationNameEventArgs : EventArgs {
    public MasterRowGetRelationNameEventArgs(int rowHandle, int relationIndex) { RowHandle = rowHandle; RelationIndex = relationIndex; }
    public int RowHandle { get; }
    public int RelationIndex { get; }
    public string RelationName { get; set; }
}
