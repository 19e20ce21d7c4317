// Stand-in for DevExpress (DevExpress.PivotGrid.DataBinding.DataSourceColumnBindingBase): plain Windows Forms, no look and feel of its own.

namespace DevExpress.PivotGrid.DataBinding;

public class DataSourceColumnBindingBase : DataBindingBase {
    public string ColumnName { get; set; }
}
