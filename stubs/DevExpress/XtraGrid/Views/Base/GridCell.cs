// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base.GridCell): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base;

public class GridCell {
    public GridCell(int rowHandle, GridColumn column) { RowHandle = rowHandle; Column = column; }
    public int RowHandle { get; }
    public GridColumn Column { get; }
}
