// Stand-in for DevExpress (DevExpress.XtraEditors.ImageLocation): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors;

public enum ImageLocation {
    Default, MiddleCenter, MiddleLeft, TopLeft
}
