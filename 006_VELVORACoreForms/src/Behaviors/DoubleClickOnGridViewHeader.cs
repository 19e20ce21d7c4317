/*
 * Raises HeaderDoubleClick with the column when the left mouse button is double-clicked on a
 * column header of the grid view. It then marks the mouse event handled so the view does not
 * process that click any further.
 */
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Behaviors
{
    public class DoubleClickOnGridViewHeader
    {
        public event Action<GridColumn> HeaderDoubleClick;

        public DoubleClickOnGridViewHeader(GridView gridView)
        {
            gridView.MouseDown += GridView_MouseDown;
        }

        private void GridView_MouseDown(object sender, MouseEventArgs e)
        {
            var gridView = sender as GridView;
            GridHitInfo hitInfo = gridView.CalcHitInfo(e.Location);
            // The double-click is detected on MouseDown through Clicks == 2; InColumn limits it to
            // hits on a column header.
            if (hitInfo.InColumn && e.Clicks == 2 && e.Button == MouseButtons.Left)
            {
                HeaderDoubleClick?.Invoke(hitInfo.Column);
                (e as DXMouseEventArgs).Handled = true;
            }
        }
    }
}
