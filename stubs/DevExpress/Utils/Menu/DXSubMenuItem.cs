// Stand-in for DevExpress (DevExpress.Utils.Menu.DXSubMenuItem): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils.Menu;

public class DXSubMenuItem : DXMenuItem {
    public DXSubMenuItem() { }
    public DXSubMenuItem(string caption) : base(caption) { }
    public DXMenuItemCollection Items { get; } = new DXMenuItemCollection();
    internal override ToolStripItem ToToolStripItem() { var item = (ToolStripMenuItem)base.ToToolStripItem(); item.DropDownItems.AddRange(Items.ToToolStripItems()); return item; }
}
