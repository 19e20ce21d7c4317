// Stand-in for DevExpress (DevExpress.XtraTreeList.Columns.TreeListOptionsColumn): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraTreeList.Columns;

/// <summary>What the user may do with a column.</summary>
public class TreeListOptionsColumn {
    public bool AllowEdit { get; set; } = true;
}
