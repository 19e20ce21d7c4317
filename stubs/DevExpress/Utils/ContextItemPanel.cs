// Stand-in for DevExpress (DevExpress.Utils.ContextItemPanel): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils;

public enum ContextItemPanel {
    Center,
    Top,
    Bottom,
    Left,
    Right
}
