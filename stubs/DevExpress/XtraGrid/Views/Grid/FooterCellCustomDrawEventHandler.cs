// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.FooterCellCustomDrawEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Grid;

public delegate void FooterCellCustomDrawEventHandler(object sender, FooterCellCustomDrawEventArgs e);
