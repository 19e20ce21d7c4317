// Stand-in for DevExpress (DevExpress.XtraCharts.SortingMode): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraCharts;

public enum SortingMode {
    None,
    Ascending,
    Descending
}
