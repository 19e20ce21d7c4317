// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.StyleIndeterminate): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Controls;

public enum StyleIndeterminate {
    Inactive, Unchecked, Checked, Grayed
}
