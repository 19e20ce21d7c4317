// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.BestFitMode): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Controls;

public enum BestFitMode {
    None, BestFit, BestFitResizePopup
}
