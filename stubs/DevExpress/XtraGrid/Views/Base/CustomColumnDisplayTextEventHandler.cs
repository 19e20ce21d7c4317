// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Base;

public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);
