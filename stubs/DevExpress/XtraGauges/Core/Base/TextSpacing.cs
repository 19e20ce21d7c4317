// Stand-in for DevExpress (DevExpress.XtraGauges.Core.Base.TextSpacing): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGauges.Core.Base;

public struct TextSpacing {
    public TextSpacing(int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
    public int Left { get; set; }
    public int Top { get; set; }
    public int Right { get; set; }
    public int Bottom { get; set; }
}
