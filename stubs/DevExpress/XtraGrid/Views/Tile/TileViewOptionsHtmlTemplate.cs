// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Tile.TileViewOptionsHtmlTemplate): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Tile;

public class TileViewOptionsHtmlTemplate {
    public bool ItemAutoHeight { get; set; }
}
