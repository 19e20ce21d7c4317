// Stand-in for DevExpress (DevExpress.Utils.Controls.SnapMode): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils.Controls;

[Flags]
public enum SnapMode { None = 0, InContainer = 1, InControl = 2, InViewPort = 4, Border = 8 }
