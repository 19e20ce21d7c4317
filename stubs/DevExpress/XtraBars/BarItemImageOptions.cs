// Stand-in for DevExpress (DevExpress.XtraBars.BarItemImageOptions): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils.Svg;

namespace DevExpress.XtraBars;

/// <summary>The pictures of a bar item; they are kept by the item itself.</summary>
public class BarItemImageOptions {
    readonly BarItem item;
    public BarItemImageOptions(BarItem item) { this.item = item; }
    public Image Image { get => item.Image; set => item.Image = value; }
    public Image LargeImage { get => item.LargeGlyph; set => item.LargeGlyph = value; }
    public int ImageIndex { get => item.ImageIndex; set => item.ImageIndex = value; }
    public int LargeImageIndex { get => item.LargeImageIndex; set => item.LargeImageIndex = value; }
    public string ImageKey { get; set; }
    public string LargeImageKey { get; set; }
    public SvgImage SvgImage { get; set; }
}
