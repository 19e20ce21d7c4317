// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitTest): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo;

public enum GridHitTest {
    None, RowCell, RowGroup, MasterDetail, Column, RowIndicator, Row, EmptyRow, Footer, ColumnButton
}
