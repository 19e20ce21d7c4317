// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Controls;

public class CustomDisplayTextEventArgs : EventArgs {
    public CustomDisplayTextEventArgs(object value, string displayText) { Value = value; DisplayText = displayText; }
    public object Value { get; }
    public string DisplayText { get; set; }
}
