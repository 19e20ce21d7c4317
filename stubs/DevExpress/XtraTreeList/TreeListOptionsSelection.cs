// Stand-in for DevExpress (DevExpress.XtraTreeList.TreeListOptionsSelection): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraTreeList;

public class TreeListOptionsSelection {
    public TreeListMultiSelectMode MultiSelectMode { get; set; }
    public bool MultiSelect { get; set; }
}
