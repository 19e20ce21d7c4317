// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.MasterRowGetChildListEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Grid;

public class MasterRowGetChildListEventArgs : EventArgs {
    public MasterRowGetChildListEventArgs(int rowHandle, int relationIndex) { RowHandle = rowHandle; RelationIndex = relationIndex; }
    public int RowHandle { get; }
    public int RelationIndex { get; }
    public System.Collections.IList ChildList { get; set; }
}
