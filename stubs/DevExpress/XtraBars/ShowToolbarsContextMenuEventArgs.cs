// Stand-in for DevExpress (DevExpress.XtraBars.ShowToolbarsContextMenuEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars;

/// <summary>The entries of the bar manager's context menu before it opens.</summary>
public class ShowToolbarsContextMenuEventArgs : EventArgs {
    public ShowToolbarsContextMenuEventArgs(BarItemLinkCollection itemLinks) { ItemLinks = itemLinks; }
    public BarItemLinkCollection ItemLinks { get; }
}
