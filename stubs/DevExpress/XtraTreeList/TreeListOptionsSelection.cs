// Stand-in for DevExpress (DevExpress.XtraTreeList.TreeListOptionsSelection): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraTreeList;

public class TreeListOptionsSelection {
    public TreeListMultiSelectMode MultiSelectMode { get; set; }
    public bool MultiSelect { get; set; }
}
