// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base.ViewFilter): plain Windows Forms, no look and feel of its own.
using System.Collections;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base;

/// <summary>The column filters of a view; the stand-in keeps them without filtering rows by them.</summary>
public class ViewFilter : IEnumerable {
    readonly List<ViewColumnFilterInfo> filters = new List<ViewColumnFilterInfo>();
    public int Count => filters.Count;
    public void Add(GridColumn column, ColumnFilterInfo filter) => filters.Add(new ViewColumnFilterInfo(column, filter));
    /// <summary>Removes every filter of the column.</summary>
    public void Remove(GridColumn column) => filters.RemoveAll(f => f.Column == column);
    public void Clear() => filters.Clear();
    public IEnumerator GetEnumerator() => filters.GetEnumerator();
}
