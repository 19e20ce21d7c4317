// Stand-in for DevExpress (DevExpress.XtraBars.BarLinksHolder): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars;

/// <summary>What holds item links: a bar, a sub menu or a popup menu.</summary>
public interface BarLinksHolder {
    BarItemLinkCollection ItemLinks { get; }
}
