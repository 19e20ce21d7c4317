// Stand-in for DevExpress (DevExpress.XtraGrid.Columns.ColumnFilterInfo): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Columns;

/// <summary>A column's filter, kept as its criteria text.</summary>
public class ColumnFilterInfo {
    public ColumnFilterInfo() { }
    public ColumnFilterInfo(string filterString) { FilterString = filterString ?? ""; }
    public string FilterString { get; } = "";
}
