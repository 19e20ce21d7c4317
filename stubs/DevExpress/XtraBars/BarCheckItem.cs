// Stand-in for DevExpress (DevExpress.XtraBars.BarCheckItem): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars;

public class BarCheckItem : BarItem {
    public BarCheckItem() { }
    public BarCheckItem(BarManager manager) : this(manager, false) { }
    public BarCheckItem(BarManager manager, bool isChecked) : base(manager) { this.isChecked = isChecked; }
    bool isChecked;
    public bool Checked {
        get => isChecked;
        set {
            if (isChecked == value) return;
            isChecked = value;
            // Items that share a group index are exclusive: checking one unchecks the others.
            if (value && GroupIndex != 0 && Manager != null) foreach (var other in Manager.Items.OfType<BarCheckItem>().Where(i => i != this && i.GroupIndex == GroupIndex)) other.Checked = false;
            CheckedChanged?.Invoke(this, new ItemClickEventArgs(this, null));
        }
    }
    public int GroupIndex { get; set; }
    internal override ToolStripItem CreateToolStripItem() { var b = (ToolStripButton)base.CreateToolStripItem(); b.Checked = Checked; return b; }
    protected override void OnClick(BarItemLink link) { Checked = !Checked; base.OnClick(link); }
    public event ItemClickEventHandler CheckedChanged;
}
