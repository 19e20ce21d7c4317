// Stand-in for DevExpress (DevExpress.XtraTreeList.TreeListEditorShowMode): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraTreeList;

public enum TreeListEditorShowMode {
    Default,
    MouseDown,
    MouseUp,
    Click,
    MouseDownFocused
}
