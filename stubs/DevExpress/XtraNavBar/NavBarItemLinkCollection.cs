// Stand-in for DevExpress (DevExpress.XtraNavBar.NavBarItemLinkCollection): plain Windows Forms, no look and feel of its own.
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace DevExpress.XtraNavBar;

/// <summary>The links of a group, in the order they are shown.</summary>
public class NavBarItemLinkCollection : Collection<NavBarItemLink> {
    readonly NavBarGroup owner;
    public NavBarItemLinkCollection(NavBarGroup owner) { this.owner = owner; }
    public event CollectionChangeEventHandler CollectionChanged;
    public NavBarItemLink Add(NavBarItem item) { var link = new NavBarItemLink(item); Add(link); return link; }
    internal void RemoveLinksOf(NavBarItem item) { for (var i = Count - 1; i >= 0; i--) if (this[i].Item == item) RemoveAt(i); }
    protected override void InsertItem(int index, NavBarItemLink link) { link.Group = owner; base.InsertItem(index, link); Changed(CollectionChangeAction.Add, link); }
    protected override void RemoveItem(int index) { var link = this[index]; if (owner.SelectedLink == link) owner.SelectedLink = null; base.RemoveItem(index); Changed(CollectionChangeAction.Remove, link); }
    protected override void ClearItems() { owner.SelectedLink = null; base.ClearItems(); Changed(CollectionChangeAction.Refresh, null); }
    /// <summary>
    /// Besides raising CollectionChanged, each change rebuilds the nav bar's plain list box of
    /// links, which this stub shows in place of the control's own drawing of links.
    /// </summary>
    void Changed(CollectionChangeAction action, object element) { CollectionChanged?.Invoke(this, new CollectionChangeEventArgs(action, element)); (owner.NavBar ?? (element as NavBarItemLink)?.Item?.NavBar)?.RefreshLinks(); }
}
