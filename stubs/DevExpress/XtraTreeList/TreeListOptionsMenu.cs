// Stand-in for DevExpress (DevExpress.XtraTreeList.TreeListOptionsMenu): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraTreeList;

public class TreeListOptionsMenu {
    public bool ShowExpandCollapseItems { get; set; } = true;
    public bool EnableNodeMenu { get; set; } = true;
}
