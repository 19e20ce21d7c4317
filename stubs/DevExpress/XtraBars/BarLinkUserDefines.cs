// Stand-in for DevExpress (DevExpress.XtraBars.BarLinkUserDefines): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars;

[Flags]
public enum BarLinkUserDefines { None = 0, Caption = 1, Width = 2, PaintStyle = 4, Glyph = 8, KeyTip = 16 }
