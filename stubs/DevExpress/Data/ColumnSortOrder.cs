// Stand-in for DevExpress (DevExpress.Data.ColumnSortOrder): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Data;

public enum ColumnSortOrder {
    None, Ascending, Descending
}
