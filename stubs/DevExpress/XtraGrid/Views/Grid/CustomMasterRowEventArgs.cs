// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.CustomMasterRowEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Grid;

public class CustomMasterRowEventArgs : EventArgs {
    public CustomMasterRowEventArgs(int rowHandle, int relationIndex) { RowHandle = rowHandle; RelationIndex = relationIndex; }
    public int RowHandle { get; }
    public int RelationIndex { get; }
}
