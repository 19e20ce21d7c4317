// Stand-in for DevExpress (DevExpress.XtraTreeList.TreeListOptionsMenu): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraTreeList;

public class TreeListOptionsMenu {
    public bool ShowExpandCollapseItems { get; set; } = true;
}
