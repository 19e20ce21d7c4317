// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Controls;

public class ConvertEditValueEventArgs : EventArgs {
    public ConvertEditValueEventArgs(object value) { Value = value; }
    public object Value { get; set; }
    public bool Handled { get; set; }
}
