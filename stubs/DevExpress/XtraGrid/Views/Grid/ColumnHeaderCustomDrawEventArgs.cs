// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventArgs): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid;

public class ColumnHeaderCustomDrawEventArgs : CustomDrawEventArgs {
    public ColumnHeaderCustomDrawEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, GridColumn column) : base(cache, bounds, appearance) { Column = column; }
    public GridColumn Column { get; }
    public HeaderObjectInfoArgs Info { get; } = new HeaderObjectInfoArgs();
}
