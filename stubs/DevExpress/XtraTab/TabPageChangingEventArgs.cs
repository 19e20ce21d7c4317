// Stand-in for DevExpress (DevExpress.XtraTab.TabPageChangingEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraTab;

public class TabPageChangingEventArgs : CancelEventArgs {
    public TabPageChangingEventArgs(XtraTabPage prevPage, XtraTabPage page) { PrevPage = prevPage; Page = page; }
    public XtraTabPage PrevPage { get; }
    public XtraTabPage Page { get; }
}
