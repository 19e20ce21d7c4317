// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base.RowFilterEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Base;

public delegate void RowFilterEventHandler(object sender, RowFilterEventArgs e);
