// Stand-in for DevExpress (DevExpress.XtraLayout.SplitterItemFixedStyles): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraLayout;

public enum SplitterItemFixedStyles {
    None, LeftTop, RightBottom
}
