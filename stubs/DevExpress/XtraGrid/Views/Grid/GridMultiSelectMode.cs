// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Grid;

public enum GridMultiSelectMode {
    RowSelect, CellSelect, CheckBoxRowSelect
}
