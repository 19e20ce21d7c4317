// Stand-in for DevExpress (DevExpress.XtraGrid.Columns.OptionsColumnFilter): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Columns;

public class OptionsColumnFilter {
    public DefaultBoolean AllowFilter { get; set; }
}
