/*
 * Colors the selected cells of a grid view with the selection color while RowCellStyle is raised
 * for each cell.
 */
using DevExpress.XtraGrid.Views.Grid;
using System.Linq;

namespace VELVORA.Core.Forms.Initializer
{
    /// <summary>
    /// ReadOnly grids have no colored Selection by default. This initializer changes this to set the SelectionColor.
    /// </summary>
    public class GridViewPaintSelectedRowsWithSelectionColorInitializer
    {
        public GridViewPaintSelectedRowsWithSelectionColorInitializer(GridView view)
        {
            view.RowCellStyle += View_RowCellStyle;
        }

        private void View_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            var view = (GridView)sender;
            // Read-only views color every cell of a selected row. Editable views color only the
            // cells that are themselves selected, so cell-based selection stays visible cell by
            // cell.
            if (view.OptionsBehavior.ReadOnly)
            {
                if
                    (view.GetSelectedRows().Contains(e.RowHandle))
                {
                    AppearanceHelper.SetSelectedColor(e.Appearance);
                }
            }
            else if
                (view.IsCellSelected(e.RowHandle, e.Column))
            {
                AppearanceHelper.SetSelectedColor(e.Appearance);
            }
        }
    }
}
