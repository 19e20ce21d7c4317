// Stand-in for DevExpress (DevExpress.XtraTreeList.GetStateImageEventHandler): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList;

public delegate void GetStateImageEventHandler(object sender, GetStateImageEventArgs e);
