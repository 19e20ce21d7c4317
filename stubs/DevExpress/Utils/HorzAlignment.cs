// Stand-in for DevExpress (DevExpress.Utils.HorzAlignment): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils;

public enum HorzAlignment {
    Default, Near, Center, Far
}
