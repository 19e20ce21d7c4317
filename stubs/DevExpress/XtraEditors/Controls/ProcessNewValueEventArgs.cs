// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.ProcessNewValueEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Controls;

public class ProcessNewValueEventArgs : EventArgs {
    public ProcessNewValueEventArgs(object displayValue) { DisplayValue = displayValue; }
    public object DisplayValue { get; set; }
    public bool Handled { get; set; }
}
