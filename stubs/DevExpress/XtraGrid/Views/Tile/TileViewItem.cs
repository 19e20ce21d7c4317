// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Tile.TileViewItem): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Tile;

/// <summary>The tile of one row.</summary>
public class TileViewItem {
    public TileViewItem(int rowHandle) { RowHandle = rowHandle; }
    public int RowHandle { get; }
    public DevExpress.XtraEditors.TileItemAppearances AppearanceItem { get; } = new DevExpress.XtraEditors.TileItemAppearances();
    /// <summary>The elements of the tile, made from the view's tile template.</summary>
    public List<TileViewItemElement> Elements { get; } = new List<TileViewItemElement>();
    /// <summary>The element of the tile with the given name (the name of its column), or null.</summary>
    public TileViewItemElement this[string name] => Elements.FirstOrDefault(e => e.Column?.Name == name || e.Column?.FieldName == name);
}
