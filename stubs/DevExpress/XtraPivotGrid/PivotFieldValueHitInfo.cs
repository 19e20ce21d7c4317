// Stand-in for DevExpress (DevExpress.XtraPivotGrid.PivotFieldValueHitInfo): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraPivotGrid;

public class PivotFieldValueHitInfo {
    public PivotFieldValueHitInfo(PivotGridField field, object value) { Field = field; Value = value; }
    public PivotGridField Field { get; }
    public object Value { get; }
}
