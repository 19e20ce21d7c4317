// Stand-in for DevExpress (DevExpress.XtraTreeList.TreeListNode): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraTreeList;

public class TreeListNode : TreeNode {
    public TreeListNode(int id, object row) { Id = id; Row = row; Text = Convert.ToString(row); }
    public int Id { get; }
    internal object Row { get; }
    public bool Selected => TreeView?.SelectedNode == this;
}
