// Stand-in for DevExpress (DevExpress.XtraEditors.TileItemElementImageOptions): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors;

public class TileItemElementImageOptions {
    public Image Image { get; set; }
    public TileItemContentAlignment ImageAlignment { get; set; }
    public TileItemImageScaleMode ImageScaleMode { get; set; }
}
