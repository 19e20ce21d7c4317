// Stand-in for DevExpress (DevExpress.XtraBars.BarItemLinkCollection): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars;

/// <summary>The links of a bar, a sub menu or a popup menu.</summary>
public class BarItemLinkCollection : List<BarItemLink> {
    public BarItemLink Add(BarItem item) { var link = item.CreateLink(); Add(link); return link; }
    /// <summary>Adds a link that starts a new group (separator before it) when beginGroup is set.</summary>
    public BarItemLink Add(BarItem item, bool beginGroup) { var link = Add(item); link.BeginGroup = beginGroup; return link; }
    public BarItemLink Insert(int index, BarItem item) { var link = item.CreateLink(); Insert(Math.Min(index, Count), link); return link; }
    public void AddRange(BarItem[] items) { foreach (var item in items) Add(item); }
}
