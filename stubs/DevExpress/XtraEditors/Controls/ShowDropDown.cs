// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.ShowDropDown): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Controls;

public enum ShowDropDown {
    Never, SingleClick, DoubleClick
}
