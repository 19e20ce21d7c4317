/*
 * Paints negative decimal cells in red by handling the view's CustomDrawCell event.
 */
using DevExpress.XtraGrid.Views.Grid;

namespace VELVORA.Core.Forms.Initializer
{
    public class GridViewPaintNegativeMoneyInRedInitializer
    {
        public GridViewPaintNegativeMoneyInRedInitializer(GridView view)
        {
            view.CustomDrawCell += View_CustomDrawCell;
        }

        private void View_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            // Both the column type and the value must be decimal. For example, -3.50 turns red,
            // while 0 and null values keep their color.
            if (e.Column.ColumnType == typeof(decimal)
                && e.CellValue is decimal
                && (decimal)e.CellValue < 0)
            {
                e.Appearance.ForeColor = System.Drawing.Color.Red;
            }
        }
    }
}
