// Stand-in for DevExpress (DevExpress.XtraGrid.Menu.GridViewColumnMenu): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Menu;

public class GridViewColumnMenu : GridViewMenu {
    public GridViewColumnMenu(GridView view) : base(view) { }
    public GridColumn Column { get; set; }
}
