// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.TextEditStyles): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Controls;

public enum TextEditStyles {
    Standard, DisableTextEditor, HideTextEditor
}
