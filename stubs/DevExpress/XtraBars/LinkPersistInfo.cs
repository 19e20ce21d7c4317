// Stand-in for DevExpress (DevExpress.XtraBars.LinkPersistInfo): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars;

public class LinkPersistInfo {
    public LinkPersistInfo(BarItem item) { Item = item; }
    public BarItem Item { get; }
}
