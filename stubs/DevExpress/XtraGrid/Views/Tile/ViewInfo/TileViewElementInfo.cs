// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Tile.ViewInfo.TileViewElementInfo): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Tile.ViewInfo;

public class TileViewElementInfo {
    public string Text { get; set; }
    public Rectangle TextBounds { get; set; }
}
