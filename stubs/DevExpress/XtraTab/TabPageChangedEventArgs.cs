// Stand-in for DevExpress (DevExpress.XtraTab.TabPageChangedEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraTab;

public class TabPageChangedEventArgs : EventArgs {
    public TabPageChangedEventArgs(XtraTabPage page) { Page = page; }
    public XtraTabPage Page { get; }
}
