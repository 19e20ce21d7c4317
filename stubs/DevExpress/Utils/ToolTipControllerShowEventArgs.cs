// Stand-in for DevExpress (DevExpress.Utils.ToolTipControllerShowEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils;

/// <summary>Raised before a tool tip shows; Show = false keeps it hidden.</summary>
public class ToolTipControllerShowEventArgs : EventArgs {
    public ToolTipControllerShowEventArgs(Control selectedControl, object selectedObject, string toolTip, string title) { SelectedControl = selectedControl; SelectedObject = selectedObject; ToolTip = toolTip; Title = title; }
    public Control SelectedControl { get; }
    public object SelectedObject { get; }
    public string ToolTip { get; set; }
    public string Title { get; set; }
    public bool Show { get; set; } = true;
}
