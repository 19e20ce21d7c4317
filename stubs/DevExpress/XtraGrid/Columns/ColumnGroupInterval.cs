// Stand-in for DevExpress (DevExpress.XtraGrid.Columns.ColumnGroupInterval): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Columns;

public enum ColumnGroupInterval {
    Default, DisplayText
}
