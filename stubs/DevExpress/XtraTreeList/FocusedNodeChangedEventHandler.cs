// Stand-in for DevExpress (DevExpress.XtraTreeList.FocusedNodeChangedEventHandler): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList;

public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);
