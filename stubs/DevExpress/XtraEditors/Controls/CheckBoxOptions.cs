// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.CheckBoxOptions): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Controls;

public class CheckBoxOptions {
    public CheckBoxStyle Style { get; set; }
}
