// Stand-in for DevExpress (DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Utils;

public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs {
    public ToolTipControllerGetActiveObjectInfoEventArgs(Control selectedControl, Point controlMousePosition) { SelectedControl = selectedControl; ControlMousePosition = controlMousePosition; }
    public Control SelectedControl { get; }
    public Point ControlMousePosition { get; }
    public ToolTipControlInfo Info { get; set; }
}
