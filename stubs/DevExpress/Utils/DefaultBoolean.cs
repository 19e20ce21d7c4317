// Stand-in for DevExpress (DevExpress.Utils.DefaultBoolean): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils;

public enum DefaultBoolean {
    True, False, Default
}
