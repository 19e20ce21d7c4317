// Stand-in for DevExpress (DevExpress.XtraCharts.ViewType): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraCharts;

public enum ViewType {
    Bar,
    StackedBar,
    Line,
    Pie,
    Pie3D,
    Doughnut,
    Area
}
