// Stand-in for DevExpress (DevExpress.XtraVerticalGrid.FindPanelVisibility): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraVerticalGrid;

public enum FindPanelVisibility {
    Default, Never, Always
}
