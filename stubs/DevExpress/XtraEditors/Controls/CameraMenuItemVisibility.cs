// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.CameraMenuItemVisibility): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Controls;

public enum CameraMenuItemVisibility {
    Auto, Never
}
