// Stand-in for DevExpress (DevExpress.XtraPivotGrid.PivotDataProcessingEngine): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraPivotGrid;

public enum PivotDataProcessingEngine {
    Default, Legacy, Optimized, LegacyOptimized
}
