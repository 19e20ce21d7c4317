// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventArgs): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base;

public class FocusedColumnChangedEventArgs : EventArgs {
    public FocusedColumnChangedEventArgs(GridColumn prevFocusedColumn, GridColumn focusedColumn) { PrevFocusedColumn = prevFocusedColumn; FocusedColumn = focusedColumn; }
    public GridColumn PrevFocusedColumn { get; }
    public GridColumn FocusedColumn { get; }
}
