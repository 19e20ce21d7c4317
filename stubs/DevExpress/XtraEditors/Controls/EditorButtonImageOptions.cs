// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.EditorButtonImageOptions): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Controls;

public class EditorButtonImageOptions {
    public Image Image { get; set; }
    public ImageLocation Location { get; set; }
    public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }
    public Size SvgImageSize { get; set; }
}
