// Stand-in for DevExpress (DevExpress.XtraGrid.Columns.ColumnAnnotationAttributes): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraGrid.Columns;

public class ColumnAnnotationAttributes {
    public bool HasDisplayAttribute { get; set; }
}
