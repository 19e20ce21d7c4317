// Stand-in for DevExpress (DevExpress.XtraLayout.ItemImageOptions): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraLayout;

/// <summary>The image of a layout item's caption; the stand-in keeps it without drawing it.</summary>
public class ItemImageOptions {
    public ContentAlignment Alignment { get; set; } = ContentAlignment.MiddleLeft;
    public Image Image { get; set; }
    public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }
}
