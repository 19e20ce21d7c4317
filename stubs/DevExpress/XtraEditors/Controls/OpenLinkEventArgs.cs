// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.OpenLinkEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Controls;

public class OpenLinkEventArgs : EventArgs {
    public OpenLinkEventArgs(object editValue) { EditValue = editValue; }
    public object EditValue { get; set; }
    public bool Handled { get; set; }
}
