// Stand-in for DevExpress (DevExpress.XtraBars.BarCheckItem): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars;

public class BarCheckItem : BarItem {
    public BarCheckItem() { }
    public BarCheckItem(BarManager manager, bool isChecked) : base(manager) { this.isChecked = isChecked; }
    bool isChecked;
    public bool Checked { get => isChecked; set { if (isChecked == value) return; isChecked = value; CheckedChanged?.Invoke(this, new ItemClickEventArgs(this, null)); } }
    internal override ToolStripItem CreateToolStripItem() { var b = (ToolStripButton)base.CreateToolStripItem(); b.Checked = Checked; return b; }
    protected override void OnClick(BarItemLink link) { Checked = !Checked; base.OnClick(link); }
    public event ItemClickEventHandler CheckedChanged;
}
