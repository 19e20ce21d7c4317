// Stand-in for DevExpress (DevExpress.Utils.Drawing.BackgroundPaintHelper): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Utils.Drawing;

public class BackgroundPaintHelper {
    public static Color DefaultDisabledColor { get; set; }
}
