// Stand-in for DevExpress (DevExpress.XtraLayout.LayoutGroupItemCollection): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout;

public class LayoutGroupItemCollection : BaseItemCollection {
    readonly BaseLayoutItem owner;
    public LayoutGroupItemCollection(BaseLayoutItem owner) { this.owner = owner; }
    protected override void InsertItem(int index, BaseLayoutItem item) { item.Parent = owner as LayoutGroup; base.InsertItem(index, item); }
}
