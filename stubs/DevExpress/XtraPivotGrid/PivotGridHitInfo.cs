// Stand-in for DevExpress (DevExpress.XtraPivotGrid.PivotGridHitInfo): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraPivotGrid;

public class PivotGridHitInfo {
    public PivotGridHitInfo(PivotFieldValueHitInfo valueInfo) { ValueInfo = valueInfo; }
    public PivotFieldValueHitInfo ValueInfo { get; }
}
