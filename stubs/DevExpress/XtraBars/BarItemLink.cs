// Stand-in for DevExpress (DevExpress.XtraBars.BarItemLink): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars;

public class BarItemLink {
    public BarItemLink(BarItem item) { Item = item; item.Links.Add(this); }
    public BarItem Item { get; }
    public void Focus() { }
}
