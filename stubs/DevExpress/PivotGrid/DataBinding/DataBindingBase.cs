// Stand-in for DevExpress (DevExpress.PivotGrid.DataBinding.DataBindingBase): plain Windows Forms, no look and feel of its own.

namespace DevExpress.PivotGrid.DataBinding;

public class DataBindingBase {
}
