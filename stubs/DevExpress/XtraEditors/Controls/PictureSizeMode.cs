// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.PictureSizeMode): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Controls;

public enum PictureSizeMode {
    Clip, Stretch, Zoom, Squeeze
}
