// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.CheckBoxStyle): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Controls;

public enum CheckBoxStyle {
    Default, Radio, RadioButton
}
