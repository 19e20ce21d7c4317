// Stand-in for DevExpress (DevExpress.XtraLayout.SplitterItemResizeMode): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraLayout;

public enum SplitterItemResizeMode {
    AllSiblings, Aside
}
