// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base.ValidateRowEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Base;

public delegate void ValidateRowEventHandler(object sender, ValidateRowEventArgs e);
