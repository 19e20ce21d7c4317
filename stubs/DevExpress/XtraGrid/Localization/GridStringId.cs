// Stand-in for DevExpress (DevExpress.XtraGrid.Localization.GridStringId): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Localization;

public enum GridStringId {
    MenuColumnGroupInterval, MenuColumnGroupBox
}
