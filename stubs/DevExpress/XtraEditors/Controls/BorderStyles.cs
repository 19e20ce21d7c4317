// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.BorderStyles): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Controls;

public enum BorderStyles {
    Default, NoBorder, Simple, UltraFlat
}
