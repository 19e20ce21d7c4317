// Stand-in for DevExpress (DevExpress.XtraVerticalGrid.PropertySort): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraVerticalGrid;

public enum PropertySort {
    NoSort
}
