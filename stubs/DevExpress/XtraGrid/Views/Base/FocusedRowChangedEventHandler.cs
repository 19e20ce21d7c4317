// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Base;

public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);
