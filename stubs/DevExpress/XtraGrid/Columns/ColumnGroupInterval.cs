// Stand-in for DevExpress (DevExpress.XtraGrid.Columns.ColumnGroupInterval): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraGrid.Columns;

public enum ColumnGroupInterval {
    Default, Value, Date, DateMonth, DateYear, DateRange, Alphabetical, DisplayText
}
