// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.DragOverGridEventArgs): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils.DragDrop;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid;

public class DragOverGridEventArgs : DragOverEventArgs {
    public bool Handled { get; set; }
    public GridHitInfo HitInfo { get; set; } = new GridHitInfo();
    public static DragOverGridEventArgs GetDragOverGridEventArgs(DragOverEventArgs e) => e as DragOverGridEventArgs ?? new DragOverGridEventArgs { InsertType = e.InsertType };
}
