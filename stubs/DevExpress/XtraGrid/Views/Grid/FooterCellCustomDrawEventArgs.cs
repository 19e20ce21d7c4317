// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.FooterCellCustomDrawEventArgs): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid;

public class FooterCellCustomDrawEventArgs : CustomDrawEventArgs {
    public FooterCellCustomDrawEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, GridColumn column, GridFooterCellInfoArgs info) : base(cache, bounds, appearance) { Column = column; Info = info; }
    public GridColumn Column { get; }
    public GridFooterCellInfoArgs Info { get; }
}
