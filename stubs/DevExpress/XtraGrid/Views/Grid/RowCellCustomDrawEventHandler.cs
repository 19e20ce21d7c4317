// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.RowCellCustomDrawEventHandler): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid;

public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);
