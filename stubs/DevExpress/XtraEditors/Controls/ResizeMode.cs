// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.ResizeMode): plain Windows Forms, no look and feel of its own.
namespace DevExpress.XtraEditors.Controls;

public enum ResizeMode {
    Default, FrameResize
}
