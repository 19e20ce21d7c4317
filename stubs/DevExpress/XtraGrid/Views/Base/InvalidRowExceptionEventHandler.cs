// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base.InvalidRowExceptionEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Base;

public delegate void InvalidRowExceptionEventHandler(object sender, InvalidRowExceptionEventArgs e);
