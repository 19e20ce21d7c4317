// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.GridMenuType): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Grid;

public enum GridMenuType {
    User, Column, Row
}
