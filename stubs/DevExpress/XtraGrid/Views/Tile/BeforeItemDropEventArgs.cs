// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Tile.BeforeItemDropEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Tile;

/// <summary>Raised before a dragged tile is dropped into a group; Handled keeps the view from moving it.</summary>
public class BeforeItemDropEventArgs : EventArgs {
    public BeforeItemDropEventArgs(int rowHandle, int newGroupRowHandle, object newGroupColumnValue, int targetIndexInGroup) { RowHandle = rowHandle; NewGroupRowHandle = newGroupRowHandle; NewGroupColumnValue = newGroupColumnValue; TargetIndexInGroup = targetIndexInGroup; }
    public int RowHandle { get; }
    public int NewGroupRowHandle { get; }
    public object NewGroupColumnValue { get; }
    public int TargetIndexInGroup { get; }
    public bool Handled { get; set; }
    public int ListSourceRowIndex { get; set; }
    public int NewListSourceRowIndex { get; set; }
}
