// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Tile.ViewInfo.TileControlHitTest): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Tile.ViewInfo;

public enum TileControlHitTest {
    None, TileElement
}
