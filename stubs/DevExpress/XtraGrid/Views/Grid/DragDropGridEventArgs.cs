// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.DragDropGridEventArgs): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils.DragDrop;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid;

/// <summary>A drop on a grid view: the dragged row handles (Data) and the hit information of the drop point.</summary>
public class DragDropGridEventArgs : DragDropEventArgs {
    public DragDropGridEventArgs(DragDropEventArgs e) : base(e.Source, e.Target, e.Data, e.Location) {
        InsertType = e.InsertType;
        Action = e.Action;
        HitInfo = (e.Target as GridView)?.CalcHitInfo(e.Location) ?? new GridHitInfo();
    }
    public GridHitInfo HitInfo { get; }
    public static DragDropGridEventArgs GetDragDropGridEventArgs(DragDropEventArgs e) => e as DragDropGridEventArgs ?? new DragDropGridEventArgs(e);
}
