// Stand-in for DevExpress (DevExpress.XtraEditors.SimpleButtonImageOptions): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors;

/// <summary>The image of a button, shown by the Windows Forms button.</summary>
public class SimpleButtonImageOptions {
    readonly ButtonBase button;
    internal SimpleButtonImageOptions(ButtonBase button) { this.button = button; }
    public Image Image { get => button.Image; set => button.Image = value; }
    public int ImageIndex { get => button.ImageIndex; set => button.ImageIndex = value; }
    public ImageLocation Location { get; set; }
    public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }
    public Size SvgImageSize { get; set; }
}
