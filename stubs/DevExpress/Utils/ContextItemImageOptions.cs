// Stand-in for DevExpress (DevExpress.Utils.ContextItemImageOptions): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils.Svg;

namespace DevExpress.Utils;

public class ContextItemImageOptions {
    public Image Image { get; set; }
    public SvgImage SvgImage { get; set; }
    public Size SvgImageSize { get; set; }
}
