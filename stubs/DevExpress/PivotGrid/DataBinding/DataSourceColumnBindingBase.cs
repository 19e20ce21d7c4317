// Stand-in for DevExpress (DevExpress.PivotGrid.DataBinding.DataSourceColumnBindingBase): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.PivotGrid.DataBinding;

public class DataSourceColumnBindingBase : DataBindingBase {
    public string ColumnName { get; set; }
}
