// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Grid;

public enum DrawFocusRectStyle {
    None, RowFocus, CellFocus
}
