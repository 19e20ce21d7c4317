// Stand-in for DevExpress (DevExpress.XtraBars.PopupShowMode): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars;

public enum PopupShowMode { Default, Classic, Inplace }
