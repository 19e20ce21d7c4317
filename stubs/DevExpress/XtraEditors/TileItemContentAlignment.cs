// Stand-in for DevExpress (DevExpress.XtraEditors.TileItemContentAlignment): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors;

public enum TileItemContentAlignment {
    Default,
    TopLeft,
    TopCenter,
    TopRight,
    MiddleLeft,
    MiddleCenter,
    MiddleRight,
    BottomLeft,
    BottomCenter,
    BottomRight,
    Manual
}
