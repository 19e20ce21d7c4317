// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Tile.TileViewItemElement): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Tile;

/// <summary>A part of the tile template: the value of a column at a row of the tile.</summary>
public class TileViewItemElement {
    public GridColumn Column { get; set; }
    public string Text { get; set; }
    public int RowIndex { get; set; }
    public int ColumnIndex { get; set; }
    public int MaxLineCount { get; set; }
    public bool StretchHorizontal { get; set; }
    public bool StretchVertical { get; set; }
    public TileItemContentAlignment TextAlignment { get; set; }
    public TileItemElementImageOptions ImageOptions { get; } = new TileItemElementImageOptions();
    public TileItemAppearances Appearance { get; } = new TileItemAppearances();
}
