// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.CheckStyles): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Controls;

public enum CheckStyles {
    Standard, Radio, UserDefined, Default
}
