// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Base;

/// <summary>When a column shows the buttons of its editor.</summary>
public enum ShowButtonModeEnum {
    Default, ShowAlways, ShowForFocusedRow, ShowForFocusedCell, ShowOnlyInEditor
}
