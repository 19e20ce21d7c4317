// Stand-in for DevExpress (DevExpress.XtraTab.XtraTabPage): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraTab;

public class XtraTabPage : TabPage {
    public XtraTabPageImageOptions ImageOptions { get; } = new XtraTabPageImageOptions();
}
