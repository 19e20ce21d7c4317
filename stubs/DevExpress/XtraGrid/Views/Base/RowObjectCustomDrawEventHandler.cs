// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Base;

public delegate void RowObjectCustomDrawEventHandler(object sender, RowObjectCustomDrawEventArgs e);
