// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.ButtonPressedEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Controls;

public class ButtonPressedEventArgs : EventArgs {
    public ButtonPressedEventArgs(EditorButton button) { Button = button; }
    public EditorButton Button { get; }
}
