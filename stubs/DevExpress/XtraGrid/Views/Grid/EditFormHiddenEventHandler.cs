// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.EditFormHiddenEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Grid;

public delegate void EditFormHiddenEventHandler(object sender, EditFormHiddenEventArgs e);
