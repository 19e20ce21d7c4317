// Stand-in for DevExpress (DevExpress.XtraTreeList.TreeListHitInfo): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraTreeList;

public class TreeListHitInfo {
    public TreeListHitInfo(TreeListNode node) { Node = node; }
    public TreeListNode Node { get; }
}
