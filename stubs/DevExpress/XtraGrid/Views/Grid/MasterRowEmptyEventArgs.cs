// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.MasterRowEmptyEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Grid;

public class MasterRowEmptyEventArgs : EventArgs {
    public MasterRowEmptyEventArgs(int rowHandle, int relationIndex) { RowHandle = rowHandle; RelationIndex = relationIndex; }
    public int RowHandle { get; }
    public int RelationIndex { get; }
    public bool IsEmpty { get; set; }
}
