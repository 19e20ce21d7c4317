// Stand-in for DevExpress (DevExpress.XtraGrid.Menu.GridViewColumnMenu): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Menu;

public class GridViewColumnMenu : GridViewMenu {
    public GridViewColumnMenu(GridView view) : base(view) { }
    public GridColumn Column { get; set; }
}
