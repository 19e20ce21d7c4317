// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base.ScrollVisibility): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Base;

public enum ScrollVisibility {
    Never, Always, Auto
}
