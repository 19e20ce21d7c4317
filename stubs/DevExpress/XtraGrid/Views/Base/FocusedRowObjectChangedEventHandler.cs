// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base.FocusedRowObjectChangedEventHandler): plain Windows Forms, no look and feel of its own.
namespace DevExpress.XtraGrid.Views.Base;

public delegate void FocusedRowObjectChangedEventHandler(object sender, FocusedRowObjectChangedEventArgs e);
