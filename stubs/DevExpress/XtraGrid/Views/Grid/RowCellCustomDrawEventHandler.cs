// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.RowCellCustomDrawEventHandler): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid;

public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);
