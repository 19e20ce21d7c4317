// Stand-in for DevExpress (DevExpress.XtraBars.BarItems): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars;

public class BarItems : Collection<BarItem> {
    public void AddRange(BarItem[] items) { foreach (var i in items) Add(i); }
}
