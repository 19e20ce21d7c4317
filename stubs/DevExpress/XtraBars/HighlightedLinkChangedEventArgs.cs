// Stand-in for DevExpress (DevExpress.XtraBars.HighlightedLinkChangedEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars;

public class HighlightedLinkChangedEventArgs : EventArgs {
    public HighlightedLinkChangedEventArgs(BarItemLink link, BarItemLink prevLink) { Link = link; PrevLink = prevLink; }
    public BarItemLink Link { get; }
    public BarItemLink PrevLink { get; }
}
