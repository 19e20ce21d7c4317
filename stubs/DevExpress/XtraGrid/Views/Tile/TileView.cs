// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Tile.TileView): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Tile.ViewInfo;

namespace DevExpress.XtraGrid.Views.Tile;

public class TileView : ColumnView {
    public TileViewHitInfo CalcHitInfo(Point point) => new TileViewHitInfo();
}
