// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Tile.ViewInfo.TileViewHitInfo): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Tile.ViewInfo;

public class TileViewHitInfo {
    public TileControlHitTest HitTest { get; set; }
    public TileViewItemInfo ItemInfo { get; set; }
}
