// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.FilterPopupListBoxEventArgs): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid;

public class FilterPopupListBoxEventArgs : EventArgs {
    public FilterPopupListBoxEventArgs(GridColumn column, RepositoryItemComboBox comboBox) { Column = column; ComboBox = comboBox; }
    public GridColumn Column { get; }
    public RepositoryItemComboBox ComboBox { get; }
}
