// Stand-in for DevExpress (DevExpress.XtraNavBar.NavBarItemCollection): plain Windows Forms, no look and feel of its own.
using System.Collections.ObjectModel;

namespace DevExpress.XtraNavBar;

/// <summary>The items of a nav bar; removing an item also removes its links from the groups.</summary>
public class NavBarItemCollection : Collection<NavBarItem> {
    readonly NavBarControl owner;
    public NavBarItemCollection(NavBarControl owner) { this.owner = owner; }
    public NavBarItem Add() { var item = new NavBarItem(); Add(item); return item; }
    protected override void InsertItem(int index, NavBarItem item) { item.NavBar = owner; base.InsertItem(index, item); owner.RefreshLinks(); }
    protected override void RemoveItem(int index) { var item = this[index]; foreach (var group in owner.Groups) group.ItemLinks.RemoveLinksOf(item); item.NavBar = null; base.RemoveItem(index); owner.RefreshLinks(); }
    protected override void ClearItems() { foreach (var group in owner.Groups) group.ItemLinks.Clear(); foreach (var item in this) item.NavBar = null; base.ClearItems(); owner.RefreshLinks(); }
}
