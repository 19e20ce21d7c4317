// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.FilterPopupListBoxEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Grid;

public delegate void FilterPopupListBoxEventHandler(object sender, FilterPopupListBoxEventArgs e);
