// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.ChangingEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Controls;

public class ChangingEventArgs : CancelEventArgs {
    public ChangingEventArgs(object oldValue, object newValue) { OldValue = oldValue; NewValue = newValue; }
    public object OldValue { get; }
    public object NewValue { get; set; }
}
