// Stand-in for DevExpress (DevExpress.XtraPivotGrid.DataSourceColumnBinding): plain Windows Forms, no look and feel of its own.
using DevExpress.PivotGrid.DataBinding;

namespace DevExpress.XtraPivotGrid;

public class DataSourceColumnBinding : DataSourceColumnBindingBase {
    public DataSourceColumnBinding() { }
    public DataSourceColumnBinding(string columnName) { ColumnName = columnName; }
}
