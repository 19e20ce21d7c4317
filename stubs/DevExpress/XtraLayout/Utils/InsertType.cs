// Stand-in for DevExpress (DevExpress.XtraLayout.Utils.InsertType): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraLayout.Utils;

public enum InsertType {
    Left, Right, Top, Bottom
}
