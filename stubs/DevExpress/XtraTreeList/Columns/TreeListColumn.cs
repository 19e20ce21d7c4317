// Stand-in for DevExpress (DevExpress.XtraTreeList.Columns.TreeListColumn): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraTreeList.Columns;

public class TreeListColumn {
    public string FieldName { get; set; }
    public string Caption { get; set; }
    public string Name { get; set; }
    public bool Visible { get; set; } = true;
    /// <summary>The position in the tree's column collection (-1 before the column is added).</summary>
    public int AbsoluteIndex { get; internal set; } = -1;
    public TreeListOptionsColumn OptionsColumn { get; } = new TreeListOptionsColumn();
    public DevExpress.XtraEditors.Repository.RepositoryItem ColumnEdit { get; set; }
    public DevExpress.XtraTreeList.Data.UnboundColumnType UnboundType { get; set; }
}
