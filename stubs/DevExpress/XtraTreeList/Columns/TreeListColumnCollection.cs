// Stand-in for DevExpress (DevExpress.XtraTreeList.Columns.TreeListColumnCollection): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraTreeList.Columns;

/// <summary>The columns of a tree list, also found by field name.</summary>
public class TreeListColumnCollection : List<TreeListColumn> {
    /// <summary>The column of the field, else null.</summary>
    public TreeListColumn this[string fieldName] => Find(c => c.FieldName == fieldName);
    public new void Add(TreeListColumn column) { column.AbsoluteIndex = Count; base.Add(column); }
    public new void AddRange(IEnumerable<TreeListColumn> columns) { foreach (var column in columns) Add(column); }
}
