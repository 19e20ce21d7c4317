/*
 * Makes a right-click on a data cell select that row before a context menu or other handler acts
 * on it. If the clicked row is already part of the selection, the existing multi-selection is
 * kept.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;

namespace VELVORA.Core.Forms.Behaviors
{
    public class GridViewSelectRowByRightClick
    {
        public GridViewSelectRowByRightClick(GridView gridView)
        {
            gridView.MouseDown += GridView_MouseDown;
        }

        private void GridView_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                return;
            }
            var gridView = (GridView)sender;
            var hi = gridView.CalcHitInfo(e.Location);

            // Only row cells count; a right-click on headers or empty space leaves the selection
            // alone.
            if (hi.HitTest == DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitTest.RowCell)
            {
                var selectedRows = gridView.GetSelectedRows();
                // Example: if rows 2 and 5 are selected, right-clicking row 5 keeps both, while
                // right-clicking row 7 leaves only row 7 selected.
                if (selectedRows.Length == 0 || !selectedRows.Contains(hi.RowHandle))
                {
                    gridView.ClearSelection();
                    gridView.SelectRow(hi.RowHandle);
                }
            }
        }
    }
}
