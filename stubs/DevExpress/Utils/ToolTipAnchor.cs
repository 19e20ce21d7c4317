// Stand-in for DevExpress (DevExpress.Utils.ToolTipAnchor): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils;

public enum ToolTipAnchor {
    Default, Cursor, Object
}
