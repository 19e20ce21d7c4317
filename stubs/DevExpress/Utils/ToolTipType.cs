// Stand-in for DevExpress (DevExpress.Utils.ToolTipType): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils;

public enum ToolTipType { Default, Standard, SuperTip, Flyout }
