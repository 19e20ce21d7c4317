// Stand-in for DevExpress (DevExpress.Utils.ContextItemPosition): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils;

public enum ContextItemPosition {
    Default,
    Near,
    Center,
    Far
}
