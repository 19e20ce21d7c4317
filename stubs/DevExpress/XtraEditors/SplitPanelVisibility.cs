// Stand-in for DevExpress (DevExpress.XtraEditors.SplitPanelVisibility): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors;

public enum SplitPanelVisibility {
    Both, Panel1, Panel2
}
