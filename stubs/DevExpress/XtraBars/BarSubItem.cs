// Stand-in for DevExpress (DevExpress.XtraBars.BarSubItem): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars;

public class BarSubItem : BarItem {
    public BarSubItem() { }
    public BarSubItem(BarManager manager, string caption) : base(manager, caption) { }
    public List<BarItemLink> ItemLinks { get; } = new List<BarItemLink>();
    public List<LinkPersistInfo> LinksPersistInfo { get; } = new List<LinkPersistInfo>();
    public MenuDrawMode MenuDrawMode { get; set; }
    public BarItemLink AddItem(BarItem item) {
        if (Manager != null && !Manager.Items.Contains(item)) Manager.Items.Add(item);
        var link = item.CreateLink();
        link.OwnerItem = this;
        ItemLinks.Add(link);
        LinksPersistInfo.Add(new LinkPersistInfo(item));
        return link;
    }
    /// <summary>A drop-down button with a menu entry for each visible link.</summary>
    internal override ToolStripItem CreateToolStripItem() {
        var button = new ToolStripDropDownButton(Caption, Image) { Enabled = Enabled, Visible = Visibility != BarItemVisibility.Never };
        foreach (var link in ItemLinks.Where(l => l.Visible)) {
            var entry = link.Item.CreateToolStripItem();
            entry.Text = link.Caption;
            button.DropDownItems.Add(entry);
        }
        return button;
    }
}
