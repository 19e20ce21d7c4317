// Stand-in for DevExpress (DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraTreeList;

public delegate void GetCustomNodeCellStyleEventHandler(object sender, GetCustomNodeCellStyleEventArgs e);
