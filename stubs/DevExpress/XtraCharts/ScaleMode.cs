// Stand-in for DevExpress (DevExpress.XtraCharts.ScaleMode): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraCharts;

public enum ScaleMode {
    Automatic,
    Continuous,
    Manual
}
