// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Tile.TileViewColumns): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Tile;

/// <summary>The columns that play a part in the tiles, such as the column that groups them.</summary>
public class TileViewColumns {
    public GridColumn GroupColumn { get; set; }
    public GridColumn BackgroundImageColumn { get; set; }
    public GridColumn CheckedColumn { get; set; }
}
