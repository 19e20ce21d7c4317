// Stand-in for DevExpress (DevExpress.XtraVerticalGrid.Rows.BaseRow): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraVerticalGrid.Rows;

public class BaseRow {
    public BaseRow(string fieldName) { Properties = new RowProperties { FieldName = fieldName }; }
    public RowProperties Properties { get; }
}
