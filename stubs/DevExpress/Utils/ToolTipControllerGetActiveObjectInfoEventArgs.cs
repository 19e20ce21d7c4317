// Stand-in for DevExpress (DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils;

public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs {
    public ToolTipControllerGetActiveObjectInfoEventArgs(Control selectedControl, Point controlMousePosition) { SelectedControl = selectedControl; ControlMousePosition = controlMousePosition; }
    public Control SelectedControl { get; }
    public Point ControlMousePosition { get; }
    public ToolTipControlInfo Info { get; set; }
}
