// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Tile.TileViewOptionsTiles): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Tile;

public class TileViewOptionsTiles {
    public Size ItemSize { get; set; } = new Size(248, 120);
    public TileViewLayoutMode LayoutMode { get; set; }
    public bool StretchItems { get; set; }
    public int IndentBetweenGroups { get; set; }
    public int IndentBetweenItems { get; set; }
    public Orientation Orientation { get; set; }
}
