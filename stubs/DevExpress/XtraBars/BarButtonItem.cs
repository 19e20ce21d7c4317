// Stand-in for DevExpress (DevExpress.XtraBars.BarButtonItem): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars;

public class BarButtonItem : BarItem {
    public BarButtonItem() { }
    public BarButtonItem(BarManager manager, string caption) : base(manager, caption) { }
}
