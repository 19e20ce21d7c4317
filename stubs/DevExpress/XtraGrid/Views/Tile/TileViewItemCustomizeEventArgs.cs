// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Tile.TileViewItemCustomizeEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Tile;

public class TileViewItemCustomizeEventArgs : EventArgs {
    public TileViewItemCustomizeEventArgs(int rowHandle, TileViewItem item) { RowHandle = rowHandle; Item = item; }
    public int RowHandle { get; }
    public TileViewItem Item { get; }
}
