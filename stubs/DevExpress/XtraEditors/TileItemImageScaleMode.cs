// Stand-in for DevExpress (DevExpress.XtraEditors.TileItemImageScaleMode): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors;

public enum TileItemImageScaleMode {
    Default,
    NoScale,
    Squeeze,
    Stretch,
    ZoomInside,
    ZoomOutside
}
