// Stand-in for DevExpress (DevExpress.XtraTreeList.TreeListMultiSelectMode): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraTreeList;

public enum TreeListMultiSelectMode {
    RowSelect, CellSelect
}
