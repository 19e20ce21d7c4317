// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Base;

public class RowCellCustomDrawEventArgs : CustomDrawEventArgs {
    public RowCellCustomDrawEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, int rowHandle, GridColumn column, object cellValue, string displayText) : base(cache, bounds, appearance) { RowHandle = rowHandle; Column = column; CellValue = cellValue; DisplayText = displayText; }
    public int RowHandle { get; }
    public GridColumn Column { get; }
    public object CellValue { get; }
    public string DisplayText { get; set; }
    public GridCellInfo Cell { get; set; }
}
