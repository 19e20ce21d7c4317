// Stand-in for DevExpress (DevExpress.XtraBars.ItemClickEventArgs): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars;

public class ItemClickEventArgs : EventArgs {
    public ItemClickEventArgs(BarItem item, BarItemLink link) { Item = item; Link = link; }
    public BarItem Item { get; }
    public BarItemLink Link { get; }
}
