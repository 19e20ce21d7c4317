// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base.InitNewRowEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Base;

public delegate void InitNewRowEventHandler(object sender, InitNewRowEventArgs e);
