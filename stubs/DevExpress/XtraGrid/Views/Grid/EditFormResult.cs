// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.EditFormResult): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Grid;

public enum EditFormResult {
    None, Update, Cancel
}
