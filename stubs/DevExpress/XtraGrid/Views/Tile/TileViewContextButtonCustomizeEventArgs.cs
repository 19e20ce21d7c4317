// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Tile.TileViewContextButtonCustomizeEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Tile;

/// <summary>Raised for each context button of a tile, to show or hide it for the tile's row.</summary>
public class TileViewContextButtonCustomizeEventArgs : EventArgs {
    public TileViewContextButtonCustomizeEventArgs(int rowHandle, DevExpress.Utils.ContextItem item) { RowHandle = rowHandle; Item = item; }
    public int RowHandle { get; }
    public DevExpress.Utils.ContextItem Item { get; }
}
