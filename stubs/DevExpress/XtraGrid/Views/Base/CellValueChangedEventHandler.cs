// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Base;

public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
