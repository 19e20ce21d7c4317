// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base.CustomColumnSortEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Base;

public delegate void CustomColumnSortEventHandler(object sender, CustomColumnSortEventArgs e);
