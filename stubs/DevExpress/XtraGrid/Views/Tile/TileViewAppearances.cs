// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Tile.TileViewAppearances): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Views.Tile;

public class TileViewAppearances {
    public AppearanceObject Group { get; } = new AppearanceObject();
    public AppearanceObject ItemNormal { get; } = new AppearanceObject();
    public AppearanceObject ItemFocused { get; } = new AppearanceObject();
}
