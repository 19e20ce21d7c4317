// Stand-in for DevExpress (DevExpress.Utils.VertAlignment): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils;

public enum VertAlignment {
    Default, Top, Center, Bottom
}
