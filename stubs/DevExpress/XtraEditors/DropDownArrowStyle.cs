// Stand-in for DevExpress (DevExpress.XtraEditors.DropDownArrowStyle): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors;

public enum DropDownArrowStyle {
    Default, Show
}
