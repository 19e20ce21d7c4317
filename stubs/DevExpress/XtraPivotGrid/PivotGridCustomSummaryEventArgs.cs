// Stand-in for DevExpress (DevExpress.XtraPivotGrid.PivotGridCustomSummaryEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraPivotGrid;

public class PivotGridCustomSummaryEventArgs : EventArgs {
    readonly IEnumerable<object> rows;
    public PivotGridCustomSummaryEventArgs(PivotGridField dataField, IEnumerable<object> rows) { DataField = dataField; this.rows = rows; }
    public PivotGridField DataField { get; }
    public object CustomValue { get; set; }
    public PivotDrillDownDataSource CreateDrillDownDataSource() => new PivotDrillDownDataSource(rows);
}
