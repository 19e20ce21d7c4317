// Stand-in for DevExpress (DevExpress.XtraGrid.GridGroupSummaryItem): plain Windows Forms, no look and feel of its own.
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid;

public class GridGroupSummaryItem {
    public SummaryItemType SummaryType { get; set; }
    public string FieldName { get; set; }
    public GridColumn ShowInGroupColumnFooter { get; set; }
    public string DisplayFormat { get; set; }
}
