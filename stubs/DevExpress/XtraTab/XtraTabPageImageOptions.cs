// Stand-in for DevExpress (DevExpress.XtraTab.XtraTabPageImageOptions): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraTab;

public class XtraTabPageImageOptions {
    public Image Image { get; set; }
}
