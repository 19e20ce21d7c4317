// Stand-in for DevExpress (DevExpress.XtraEditors.BaseContainerValidateEditorEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors;

public class BaseContainerValidateEditorEventArgs : EventArgs {
    public BaseContainerValidateEditorEventArgs(object value) { Value = value; }
    public object Value { get; set; }
    public bool Valid { get; set; } = true;
    public string ErrorText { get; set; }
}
