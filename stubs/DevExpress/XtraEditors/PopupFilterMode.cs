// Stand-in for DevExpress (DevExpress.XtraEditors.PopupFilterMode): plain Windows Forms, no look and feel of its own.
namespace DevExpress.XtraEditors;

public enum PopupFilterMode {
    Default, StartsWith
}
