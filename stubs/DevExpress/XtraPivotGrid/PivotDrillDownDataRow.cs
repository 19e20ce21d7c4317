// Stand-in for DevExpress (DevExpress.XtraPivotGrid.PivotDrillDownDataRow): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraPivotGrid;

public class PivotDrillDownDataRow {
    readonly object row;
    public PivotDrillDownDataRow(object row) { this.row = row; }
    public object this[string fieldName] => TypeDescriptor.GetProperties(row).Find(fieldName, false)?.GetValue(row);
}
