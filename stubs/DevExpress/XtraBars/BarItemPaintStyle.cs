// Stand-in for DevExpress (DevExpress.XtraBars.BarItemPaintStyle): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars;

public enum BarItemPaintStyle {
    Standard,
    Caption,
    CaptionInMenu,
    CaptionGlyph
}
