// Stand-in for DevExpress (DevExpress.XtraTab.TabPageEventArgs): plain Windows Forms, no look and feel of its own.
namespace DevExpress.XtraTab;

public class TabPageEventArgs : EventArgs {
    public TabPageEventArgs(XtraTabPage page, int pageIndex) { Page = page; PageIndex = pageIndex; }
    public XtraTabPage Page { get; }
    public int PageIndex { get; }
}
