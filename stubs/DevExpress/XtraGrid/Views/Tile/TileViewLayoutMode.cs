// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Tile.TileViewLayoutMode): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Tile;

public enum TileViewLayoutMode {
    Default,
    List,
    Kanban
}
