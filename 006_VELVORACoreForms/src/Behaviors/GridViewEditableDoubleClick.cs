/*
 * Raises OpenByClick when the user double-clicks a data cell of the grid. Clicks on headers, group
 * rows or empty space are ignored.
 */
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace VELVORA.Core.Forms.Behaviors
{
    public class GridViewEditableDoubleClick
    {
        public event System.Action<GridHitInfo> OpenByClick;

        public GridViewEditableDoubleClick(GridView gridView)
        {
            gridView.DoubleClick += GridView_DoubleClick;
        }

        private void GridView_DoubleClick(object sender, System.EventArgs e)
        {
            var view = (GridView)sender;
            // DoubleClick gives no location, so the screen cursor position is converted to grid
            // client coordinates for hit-testing.
            var pt = view.GridControl.PointToClient(Control.MousePosition);
            GridHitInfo info = view.CalcHitInfo(pt);
            if (info.InRowCell)
            {
                OpenByClick?.Invoke(info);
            }
        }
    }
}
