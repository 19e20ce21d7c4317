// Stand-in for DevExpress (DevExpress.XtraEditors.SplitFixedPanel): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors;

public enum SplitFixedPanel {
    None, Panel1, Panel2
}
