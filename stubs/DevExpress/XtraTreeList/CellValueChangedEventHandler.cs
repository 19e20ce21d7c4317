// Stand-in for DevExpress (DevExpress.XtraTreeList.CellValueChangedEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraTreeList;

public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
