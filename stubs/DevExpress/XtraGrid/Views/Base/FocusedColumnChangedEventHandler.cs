// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Base;

public delegate void FocusedColumnChangedEventHandler(object sender, FocusedColumnChangedEventArgs e);
