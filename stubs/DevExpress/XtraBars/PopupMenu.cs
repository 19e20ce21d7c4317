// Stand-in for DevExpress (DevExpress.XtraBars.PopupMenu): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;

namespace DevExpress.XtraBars;

public class PopupMenu : Component, IDXDropDownControl, BarLinksHolder {
    public PopupMenu() { }
    public PopupMenu(BarManager manager) { Manager = manager; }
    public PopupMenu(IContainer container) { container.Add(this); }
    public BarManager Manager { get; set; }
    public string Name { get; set; }
    public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
    public BarItemLink AddItem(BarItem item) { var link = new BarItemLink(item); ItemLinks.Add(link); return link; }
    public void AddItems(params BarItem[] items) { foreach (var item in items) AddItem(item); }
    public void RemoveLink(BarItemLink link) => ItemLinks.Remove(link);
    /// <summary>Shows the items in a context menu strip after BeforePopup.</summary>
    public void ShowPopup(Point screenPosition) {
        var e = new CancelEventArgs();
        OnBeforePopup(e);
        if (e.Cancel) return;
        var strip = new ContextMenuStrip();
        foreach (var link in ItemLinks) strip.Items.Add(link.Item.CreateToolStripItem());
        foreach (var info in LinksPersistInfo) if (ItemLinks.All(l => l.Item != info.Item)) strip.Items.Add(info.Item.CreateToolStripItem());
        strip.Show(screenPosition);
    }
    public void Show(IDXMenuManager manager, Control control, Point pos) => ShowPopup(control.PointToScreen(pos));
    protected virtual void OnBeforePopup(CancelEventArgs e) => BeforePopup?.Invoke(this, e);
    public event CancelEventHandler BeforePopup;
    /// <summary>The items the designer put into the menu; shown after the item links.</summary>
    public List<LinkPersistInfo> LinksPersistInfo { get; } = new List<LinkPersistInfo>();
}
