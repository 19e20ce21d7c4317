// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Tile.TileViewItemClickEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Tile;

public class TileViewItemClickEventArgs : EventArgs {
    public TileViewItemClickEventArgs(TileViewItem item) { Item = item; }
    public TileViewItem Item { get; }
}
