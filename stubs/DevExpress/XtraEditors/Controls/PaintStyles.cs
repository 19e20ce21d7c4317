// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.PaintStyles): plain Windows Forms, no look and feel of its own.
namespace DevExpress.XtraEditors.Controls;

public enum PaintStyles {
    Default, Light
}
