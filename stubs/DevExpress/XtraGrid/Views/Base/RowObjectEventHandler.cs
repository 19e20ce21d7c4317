// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base.RowObjectEventHandler): plain Windows Forms, no look and feel of its own.
namespace DevExpress.XtraGrid.Views.Base;

public delegate void RowObjectEventHandler(object sender, RowObjectEventArgs e);
