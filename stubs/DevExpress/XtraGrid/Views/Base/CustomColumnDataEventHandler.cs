// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Base;

public delegate void CustomColumnDataEventHandler(object sender, CustomColumnDataEventArgs e);
