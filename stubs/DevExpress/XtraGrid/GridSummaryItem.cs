// Stand-in for DevExpress (DevExpress.XtraGrid.GridSummaryItem): plain Windows Forms, no look and feel of its own.
using DevExpress.Data;

namespace DevExpress.XtraGrid;

public class GridSummaryItem {
    public GridSummaryItem() { }
    public GridSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat, object tag) { SummaryType = summaryType; FieldName = fieldName; DisplayFormat = displayFormat; Tag = tag; }
    public object Tag { get; set; }
    public SummaryItemType SummaryType { get; set; }
    public string FieldName { get; set; }
    public string DisplayFormat { get; set; }
    /// <summary>Whether the other item describes the same summary: same type, field and display format.</summary>
    public bool IsEquals(GridSummaryItem item) => ReferenceEquals(this, item) || (item != null && item.SummaryType == SummaryType && item.FieldName == FieldName && item.DisplayFormat == DisplayFormat);
}
