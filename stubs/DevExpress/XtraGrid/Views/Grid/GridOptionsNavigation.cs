// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.GridOptionsNavigation): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Grid;

public class GridOptionsNavigation {
    public bool AutoFocusNewRow { get; set; }
    public bool EnterMoveNextColumn { get; set; }
    public bool AutoMoveRowFocus { get; set; } = true;
}
