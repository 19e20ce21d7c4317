// Stand-in for DevExpress (DevExpress.Utils.Drawing.ObjectState): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils.Drawing;

public enum ObjectState {
    Normal, Disabled
}
