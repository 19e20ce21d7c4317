// Stand-in for DevExpress (DevExpress.XtraGrid.GridColumnSummaryItem): plain Windows Forms, no look and feel of its own.
using DevExpress.Data;

namespace DevExpress.XtraGrid;

public class GridColumnSummaryItem : GridSummaryItem {
    public GridColumnSummaryItem() { }
    public GridColumnSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat) { SummaryType = summaryType; FieldName = fieldName; DisplayFormat = displayFormat; }
    public GridColumnSummaryItem(SummaryItemType summaryType, SummaryMode mode, string fieldName, string displayFormat) : this(summaryType, fieldName, displayFormat) { Mode = mode; }
    /// <summary>Which rows the summary covers; the stand-in's footer computation (GridView.UpdateTotalSummary) takes all rows.</summary>
    public SummaryMode Mode { get; set; }
    public object SummaryValue { get; set; }
}
