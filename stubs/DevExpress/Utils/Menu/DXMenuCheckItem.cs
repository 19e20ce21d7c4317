// Stand-in for DevExpress (DevExpress.Utils.Menu.DXMenuCheckItem): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils.Menu;

/// <summary>
/// Checkable menu item; its Windows Forms item shows Checked and flips it on each click.
/// </summary>
public class DXMenuCheckItem : DXMenuItem {
    public DXMenuCheckItem() { }
    public DXMenuCheckItem(string caption) : base(caption) { }
    public DXMenuCheckItem(string caption, bool check) : base(caption) { Checked = check; }
    public DXMenuCheckItem(string caption, bool check, Image image, EventHandler click) : this(caption, check) { Image = image; if (click != null) Click += click; }
    public bool Checked { get; set; }
    internal override ToolStripItem ToToolStripItem() { var item = (ToolStripMenuItem)base.ToToolStripItem(); item.Checked = Checked; item.Click += (s, e) => Checked = !Checked; return item; }
}
