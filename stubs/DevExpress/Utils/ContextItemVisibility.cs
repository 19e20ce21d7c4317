// Stand-in for DevExpress (DevExpress.Utils.ContextItemVisibility): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils;

public enum ContextItemVisibility {
    Auto, Visible, Hidden
}
