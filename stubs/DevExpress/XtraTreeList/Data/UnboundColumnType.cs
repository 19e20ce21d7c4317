// Stand-in for DevExpress (DevExpress.XtraTreeList.Data.UnboundColumnType): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraTreeList.Data;

public enum UnboundColumnType {
    Bound, Integer, Decimal, DateTime, String, Boolean, Object
}
