// Stand-in for DevExpress (DevExpress.XtraBars.BarButtonItem): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars;

public class BarButtonItem : BarItem {
    public BarButtonItem() { }
    public BarButtonItem(BarManager manager, string caption) : base(manager, caption) { }
    public BarButtonStyle ButtonStyle { get; set; }
    /// <summary>The popup opened by the arrow: a PopupControlContainer or a PopupMenu.</summary>
    public DevExpress.XtraEditors.IDXDropDownControl DropDownControl { get; set; }
    /// <summary>The whole button opens the drop-down instead of raising a click.</summary>
    public bool ActAsDropDown { get; set; }
    public bool Down { get; set; }
    internal override BarItemLink CreateLink() => new BarButtonItemLink(this);
    /// <summary>A check button toggles Down when clicked.</summary>
    protected override void OnClick(BarItemLink link) { if (ButtonStyle == BarButtonStyle.Check) Down = !Down; base.OnClick(link); }
    /// <summary>With a drop-down control, a split button whose arrow opens that popup.</summary>
    internal override ToolStripItem CreateToolStripItem() {
        if (DropDownControl == null) { var b = (ToolStripButton)base.CreateToolStripItem(); b.Checked = Down; return b; }
        var split = new ToolStripSplitButton(Caption, Image) { Enabled = Enabled, Visible = Visibility != BarItemVisibility.Never };
        split.ButtonClick += (s, e) => { if (ActAsDropDown) ShowDropDown(); else PerformClick(); };
        split.DropDownOpening += (s, e) => ShowDropDown();
        return split;
    }
    void ShowDropDown() {
        if (DropDownControl is PopupControlContainer container) container.ShowPopup(Cursor.Position, Links.FirstOrDefault());
        else if (DropDownControl is PopupMenu menu) menu.ShowPopup(Cursor.Position);
    }
}
