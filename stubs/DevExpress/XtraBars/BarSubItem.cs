// Stand-in for DevExpress (DevExpress.XtraBars.BarSubItem): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;

namespace DevExpress.XtraBars;

/// <summary>
/// Shows the sub item as a drop-down button whose menu is rebuilt from the visible links on each
/// opening, after GetItemData and Popup are raised; persisted links become item links only while
/// none exist.
/// </summary>
public class BarSubItem : BarItem, BarLinksHolder {
    public BarSubItem() { }
    public BarSubItem(BarManager manager, string caption) : base(manager, caption) { }
    public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
    public List<LinkPersistInfo> LinksPersistInfo { get; } = new List<LinkPersistInfo>();
    public MenuDrawMode MenuDrawMode { get; set; }
    public DefaultBoolean AllowSerializeChildren { get; set; }
    public BarItemLink AddItem(BarItem item) {
        if (Manager != null && !Manager.Items.Contains(item)) Manager.Items.Add(item);
        var link = item.CreateLink();
        link.OwnerItem = this;
        ItemLinks.Add(link);
        LinksPersistInfo.Add(new LinkPersistInfo(item));
        return link;
    }
    /// <summary>A drop-down button with a menu entry for each visible link; GetItemData and Popup come before the menu opens.</summary>
    internal override ToolStripItem CreateToolStripItem() {
        var button = new ToolStripDropDownButton(Caption, Image) { Enabled = Enabled, Visible = Visibility != BarItemVisibility.Never };
        FillDropDown(button);
        button.DropDownOpening += (s, e) => { GetItemData?.Invoke(this, EventArgs.Empty); Popup?.Invoke(this, EventArgs.Empty); FillDropDown(button); };
        return button;
    }
    void FillDropDown(ToolStripDropDownButton button) {
        button.DropDownItems.Clear();
        foreach (var link in ItemLinks.Where(l => l.Visible)) {
            if (link.BeginGroup && button.DropDownItems.Count > 0) button.DropDownItems.Add(new ToolStripSeparator());
            var entry = link.Item.CreateToolStripItem();
            entry.Text = link.Caption;
            entry.Tag = link;
            button.DropDownItems.Add(entry);
        }
    }
    /// <summary>Turns the designer's link information into item links, once.</summary>
    internal void CreateLinksFromPersistInfo() {
        if (ItemLinks.Count > 0) return;
        foreach (var info in LinksPersistInfo) { var link = info.CreateLink(); link.OwnerItem = this; ItemLinks.Add(link); }
    }
    public event EventHandler GetItemData;
    public event EventHandler Popup;
}
