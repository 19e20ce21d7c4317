// Stand-in for DevExpress (DevExpress.Utils.EditorShowMode): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils;

public enum EditorShowMode {
    Default, MouseDown
}
