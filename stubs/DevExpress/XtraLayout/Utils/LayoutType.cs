// Stand-in for DevExpress (DevExpress.XtraLayout.Utils.LayoutType): plain Windows Forms, no look and feel of its own.
namespace DevExpress.XtraLayout.Utils;

public enum LayoutType { Horizontal, Vertical }
