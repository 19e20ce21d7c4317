// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Tile.ViewInfo.TileViewItemInfo): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Tile.ViewInfo;

public class TileViewItemInfo {
    public List<TileViewElementInfo> Elements { get; } = new List<TileViewElementInfo>();
}
