// Stand-in for DevExpress (DevExpress.XtraVerticalGrid.Events.GetCustomRowCellStyleEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraVerticalGrid.Events;

public delegate void GetCustomRowCellStyleEventHandler(object sender, GetCustomRowCellStyleEventArgs e);
