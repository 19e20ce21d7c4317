// Stand-in for DevExpress (DevExpress.XtraEditors.TileItemAppearances): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;

namespace DevExpress.XtraEditors;

/// <summary>The appearances of a tile in its states.</summary>
public class TileItemAppearances {
    public AppearanceObject Normal { get; } = new AppearanceObject();
    public AppearanceObject Hovered { get; } = new AppearanceObject();
    public AppearanceObject Selected { get; } = new AppearanceObject();
    public AppearanceObject Pressed { get; } = new AppearanceObject();
}
