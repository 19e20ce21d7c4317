// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.NewItemRowPosition): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Grid;

public enum NewItemRowPosition {
    None, Bottom
}
