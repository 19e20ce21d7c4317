// Stand-in for DevExpress (DevExpress.XtraGrid.GridColumnSummaryItem): plain Windows Forms, no look and feel of its own.
using DevExpress.Data;

namespace DevExpress.XtraGrid;

public class GridColumnSummaryItem : GridSummaryItem {
    public GridColumnSummaryItem() { }
    public GridColumnSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat) { SummaryType = summaryType; FieldName = fieldName; DisplayFormat = displayFormat; }
    public object SummaryValue { get; set; }
}
