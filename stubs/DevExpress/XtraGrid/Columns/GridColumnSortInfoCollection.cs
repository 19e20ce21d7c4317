// Stand-in for DevExpress (DevExpress.XtraGrid.Columns.GridColumnSortInfoCollection): plain Windows Forms, no look and feel of its own.
using System.Collections.ObjectModel;

namespace DevExpress.XtraGrid.Columns;

/// <summary>The sorted columns of a view, first key first; an added entry sets its column's SortOrder.</summary>
public class GridColumnSortInfoCollection : Collection<GridColumnSortInfo> {
    protected override void InsertItem(int index, GridColumnSortInfo item) { item.Column.SortOrder = item.SortOrder; base.InsertItem(index, item); }
    public void AddRange(GridColumnSortInfo[] sortInfos) { foreach (var i in sortInfos) Add(i); }
    public GridColumnSortInfo Add(GridColumn column, DevExpress.Data.ColumnSortOrder sortOrder) { var info = new GridColumnSortInfo(column, sortOrder); Add(info); return info; }
    public void ClearAndAddRange(GridColumnSortInfo[] sortInfos) { Clear(); AddRange(sortInfos); }
}
