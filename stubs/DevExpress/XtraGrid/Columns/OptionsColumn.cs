// Stand-in for DevExpress (DevExpress.XtraGrid.Columns.OptionsColumn): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Columns;

public class OptionsColumn {
    public bool AllowEdit { get; set; } = true;
    public bool ReadOnly { get; set; }
    public bool AllowFocus { get; set; } = true;
    public bool TabStop { get; set; } = true;
    public bool Printable2 { get; set; }
    public DefaultBoolean Printable { get; set; }
    public bool AllowMove { get; set; } = true;
    public bool AllowSize { get; set; } = true;
    public DefaultBoolean AllowSort { get; set; }
    public DefaultBoolean AllowGroup { get; set; }
    public bool ShowCaption { get; set; } = true;
    public bool FixedWidth { get; set; }
}
