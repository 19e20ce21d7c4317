// Stand-in for DevExpress (DevExpress.XtraGrid.GridGroupSummaryItem): plain Windows Forms, no look and feel of its own.
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid;

public class GridGroupSummaryItem : GridSummaryItem {
    public GridGroupSummaryItem() { }
    public GridGroupSummaryItem(SummaryItemType summaryType, string fieldName, GridColumn showInGroupColumnFooter, string displayFormat) { SummaryType = summaryType; FieldName = fieldName; ShowInGroupColumnFooter = showInGroupColumnFooter; DisplayFormat = displayFormat; }
    public GridColumn ShowInGroupColumnFooter { get; set; }
}
