// Stand-in for DevExpress (DevExpress.Utils.ToolTipControllerBeforeShowEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils;

public delegate void ToolTipControllerBeforeShowEventHandler(object sender, ToolTipControllerShowEventArgs e);
