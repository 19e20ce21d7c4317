// Stand-in for DevExpress (DevExpress.XtraVerticalGrid.ShowButtonModeEnum): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraVerticalGrid;

public enum ShowButtonModeEnum {
    Default, ShowAlways, ShowForFocusedRow, ShowOnlyInEditor
}
