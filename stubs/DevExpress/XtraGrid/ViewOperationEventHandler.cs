// Stand-in for DevExpress (DevExpress.XtraGrid.ViewOperationEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid;

public delegate void ViewOperationEventHandler(object sender, ViewOperationEventArgs e);
