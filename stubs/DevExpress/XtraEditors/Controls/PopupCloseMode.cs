// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.PopupCloseMode): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Controls;

public enum PopupCloseMode {
    Normal, Cancel, Immediate
}
