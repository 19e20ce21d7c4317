// Stand-in for DevExpress (DevExpress.XtraPivotGrid.PivotGridOptionsData): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraPivotGrid;

public class PivotGridOptionsData {
    public PivotDataProcessingEngine DataProcessingEngine { get; set; }
}
