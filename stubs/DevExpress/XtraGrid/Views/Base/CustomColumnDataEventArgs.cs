// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base.CustomColumnDataEventArgs): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base;

public class CustomColumnDataEventArgs : EventArgs {
    public CustomColumnDataEventArgs(GridColumn column, int listSourceRowIndex, object value, bool isGetData) { Column = column; ListSourceRowIndex = listSourceRowIndex; Value = value; IsGetData = isGetData; }
    public GridColumn Column { get; }
    public int ListSourceRowIndex { get; }
    public bool IsGetData { get; }
    public object Value { get; set; }
}
