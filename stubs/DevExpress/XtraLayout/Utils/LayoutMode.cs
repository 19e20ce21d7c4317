// Stand-in for DevExpress (DevExpress.XtraLayout.Utils.LayoutMode): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraLayout.Utils;

public enum LayoutMode { Regular, Flow, Table }
