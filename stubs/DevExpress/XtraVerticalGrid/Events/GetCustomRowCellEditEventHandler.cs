// Stand-in for DevExpress (DevExpress.XtraVerticalGrid.Events.GetCustomRowCellEditEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraVerticalGrid.Events;

public delegate void GetCustomRowCellEditEventHandler(object sender, GetCustomRowCellEditEventArgs e);
