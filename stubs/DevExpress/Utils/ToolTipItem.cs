// Stand-in for DevExpress (DevExpress.Utils.ToolTipItem): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Utils;

public class ToolTipItem {
    public string Text { get; set; }
    public DefaultBoolean AllowHtmlText { get; set; }
}
