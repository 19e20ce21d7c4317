// Stand-in for DevExpress (DevExpress.XtraGrid.Columns.GridColumnSummaryItemCollection): plain Windows Forms, no look and feel of its own.
using System.Collections.ObjectModel;
using DevExpress.Data;

namespace DevExpress.XtraGrid.Columns;

public class GridColumnSummaryItemCollection : Collection<GridColumnSummaryItem> {
    public void AddRange(GridSummaryItem[] items) { foreach (var i in items.OfType<GridColumnSummaryItem>()) Add(i); }
    public GridColumnSummaryItem Add(SummaryItemType type, string fieldName, string format) { var i = new GridColumnSummaryItem { SummaryType = type, FieldName = fieldName, DisplayFormat = format }; Add(i); return i; }
}
