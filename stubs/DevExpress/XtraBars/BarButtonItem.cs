// Stand-in for DevExpress (DevExpress.XtraBars.BarButtonItem): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars;

public class BarButtonItem : BarItem {
    public BarButtonItem() { }
    public BarButtonItem(BarManager manager, string caption) : base(manager, caption) { }
    public BarButtonStyle ButtonStyle { get; set; }
    public PopupControlContainer DropDownControl { get; set; }
    public bool Down { get; set; }
    internal override BarItemLink CreateLink() => new BarButtonItemLink(this);
    /// <summary>A check button toggles Down when clicked.</summary>
    protected override void OnClick(BarItemLink link) { if (ButtonStyle == BarButtonStyle.Check) Down = !Down; base.OnClick(link); }
    /// <summary>With a drop-down control, a split button whose arrow opens that popup.</summary>
    internal override ToolStripItem CreateToolStripItem() {
        if (DropDownControl == null) { var b = (ToolStripButton)base.CreateToolStripItem(); b.Checked = Down; return b; }
        var split = new ToolStripSplitButton(Caption, Image) { Enabled = Enabled, Visible = Visibility != BarItemVisibility.Never };
        split.ButtonClick += (s, e) => PerformClick();
        split.DropDownOpening += (s, e) => DropDownControl.ShowPopup(Cursor.Position, Links.FirstOrDefault());
        return split;
    }
}
