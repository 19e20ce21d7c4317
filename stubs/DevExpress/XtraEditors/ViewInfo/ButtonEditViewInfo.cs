// Stand-in for DevExpress (DevExpress.XtraEditors.ViewInfo.ButtonEditViewInfo): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.ViewInfo;

public class ButtonEditViewInfo : BaseEditViewInfo {
    public Rectangle GlyphBounds { get; set; }
    public Rectangle GetTextBounds() => Bounds;
}
