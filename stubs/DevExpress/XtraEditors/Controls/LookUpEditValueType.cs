// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.LookUpEditValueType): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Controls;

public enum LookUpEditValueType {
    Default,
    CSVString
}
