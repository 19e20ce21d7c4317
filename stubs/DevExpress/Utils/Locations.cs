// Stand-in for DevExpress (DevExpress.Utils.Locations): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils;

public enum Locations {
    Default, Left, Top, Right
}
