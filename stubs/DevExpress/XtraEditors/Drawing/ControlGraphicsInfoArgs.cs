// Stand-in for DevExpress (DevExpress.XtraEditors.Drawing.ControlGraphicsInfoArgs): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.Paint;

namespace DevExpress.XtraEditors.Drawing;

public class ControlGraphicsInfoArgs {
    public ControlGraphicsInfoArgs(Graphics graphics) { Graphics = graphics; }
    public Graphics Graphics { get; }
    public XPaint Paint => XPaint.GetCurrentPaint();
}
