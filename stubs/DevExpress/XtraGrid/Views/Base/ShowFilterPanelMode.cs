// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Base;

public enum ShowFilterPanelMode {
    Default, ShowAlways, Never
}
