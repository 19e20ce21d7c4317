// Stand-in for DevExpress (DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils;

public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);
