// Stand-in for DevExpress (DevExpress.XtraBars.Ribbon.RibbonPageGroupItemLinkCollection): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Ribbon;

/// <summary>The links of a ribbon page group, in the order they are shown.</summary>
public class RibbonPageGroupItemLinkCollection : List<BarItemLink> {
    public BarItemLink Add(BarItem item) => Add(item, false);
    public BarItemLink Add(BarItem item, bool beginGroup) { var link = item.CreateLink(); link.BeginGroup = beginGroup; Add(link); return link; }
}
